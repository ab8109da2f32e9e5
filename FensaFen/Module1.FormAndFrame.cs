/*
 * Implements per-member handlers for forms, frames, labels and images, plus helpers that fill
 * variant slots and that keep managed objects in native-style slots. Each handler receives a raw
 * self pointer, an optional argument variant and a result variant, and returns an int status where
 * 0 means success and negative values mean failure. Handlers reach their data through fixed byte
 * offsets from self: the form object through the handle slot at +4, the control handle at -188,
 * the dispatch pointer at -32, and cached scroll values at -16 to -28. Objects are resolved
 * through GCHandle slots that hold the handle as a 32-bit int, so each slot must go through Init
 * before Assign or Deref and through Free last. The scroll setters convert the point value they
 * receive into pixels using the control's DPI, while the getters return the unconverted point
 * value.
 */
using System;

namespace FensaFen;

internal partial class Module1
{
    /// <summary>
    /// Returns the variant stored 24 bytes into the WReturnValue by passing its address to
    /// ReturnVariant, so the caller's result gets whatever that embedded variant holds at the time
    /// of the call. The argument variant is ignored, and the status is whatever ReturnVariant
    /// gives.
    /// </summary>
    internal unsafe static int ReturnValueGetValue(WReturnValue* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnVariant((TalretecVBA.VariantUtil.CVariant*)((byte*)(self) + 24), result);
    }

    /// <summary>
    /// Copies source into variant through VariantCopy, unless both pointers are the same slot, in
    /// which case nothing is copied.
    /// </summary>
    internal unsafe static TalretecVBA.VariantUtil.CVariant* CVariantAssign(TalretecVBA.VariantUtil.CVariant* variant, TalretecVBA.tagTVariant* source)
    {
        if (variant != source)
        {
            // VariantCopy releases the old contents of the destination before it copies, so the
            // slot needs no VariantClear of its own here, unlike the scalar overloads below.
            int hr = VariantCopy((TalretecVBA.tagTVariant*)(variant), source);
            // On a failed copy, the slot becomes VT_ERROR (10) with the failing HRESULT in its
            // value field at offset 8, so a reader sees the error value itself instead of a
            // half-copied variant. The failing hr is not returned, so the caller learns of it only
            // by checking the slot's type tag.
            if (hr < 0)
            {
                *((ushort*)(variant)) = 10;
                *((int*)((byte*)(variant) + 8)) = hr;
            }
        }
        return variant;
    }
    /// <summary>
    /// Stores a float as VT_R4 (4). VariantClear runs only when the slot holds another type, so the
    /// old contents are released before the type tag changes. A slot that already holds VT_R4 is
    /// overwritten in place.
    /// </summary>
    internal unsafe static TalretecVBA.VariantUtil.CVariant* CVariantAssign(TalretecVBA.VariantUtil.CVariant* variant, float floatValue)
    {
        if (*((ushort*)(variant)) != 4)
        {
            VariantClear((TalretecVBA.tagTVariant*)(variant));
            *((ushort*)(variant)) = 4;
        }
        *((float*)((byte*)(variant) + 8)) = floatValue;
        return variant;
    }
    /// <summary>
    /// Stores an int as VT_I4 (3). As with the float overload, VariantClear only releases the old
    /// value when the type actually changes.
    /// </summary>
    internal unsafe static TalretecVBA.VariantUtil.CVariant* CVariantAssign(TalretecVBA.VariantUtil.CVariant* variant, int intValue)
    {
        if (*((ushort*)(variant)) != 3)
        {
            VariantClear((TalretecVBA.tagTVariant*)(variant));
            *((ushort*)(variant)) = 3;
        }
        *((int*)((byte*)(variant) + 8)) = intValue;
        return variant;
    }
    /// <summary>
    /// Stores a bool as VT_BOOL (11), releasing the old value only when the type changes, like the
    /// other scalar overloads. The value is written as a 16-bit short at offset 8: true becomes -1
    /// (all bits set) and false becomes 0, the values VARIANT_BOOL uses, not 1 and 0. The MarshalAs
    /// U1 attribute marshals the parameter as a single byte.
    /// </summary>
    internal unsafe static TalretecVBA.VariantUtil.CVariant* CVariantAssign(TalretecVBA.VariantUtil.CVariant* variant, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool boolValue)
    {
        if (*((ushort*)(variant)) != 11)
        {
            VariantClear((TalretecVBA.tagTVariant*)(variant));
            *((ushort*)(variant)) = 11;
        }
        *((short*)((byte*)(variant) + 8)) = (short)(boolValue ? -1 : 0);
        return variant;
    }

    /// <summary>
    /// Resolves through the IClass pointer 32 bytes before the WForm, then hands it to
    /// ReturnDispatch to fill result.
    /// </summary>
    internal unsafe static int FormGetObject(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnDispatch((TalretecVBA.IClass**)((byte*)(self) - 32), result);
    }
    /// <summary>
    /// Resolves the managed form through the handle slot 4 bytes into the WForm and calls HideForm
    /// on it. The arguments are ignored and the status is 0 once HideForm returns. An exception
    /// from HideForm or from resolving the slot leaves the method without a status.
    /// </summary>
    internal unsafe static int FormHide(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        FormHandleDeref((FormHandle*)((byte*)(self) + 4)).HideForm();
        return 0;
    }
    /// <summary>
    /// Returns one fixed negative status without reading self, the arguments or the result. Every
    /// FormUnsupported and FrameUnsupported member below has this same body and status, so callers
    /// can check for that single value to find members this code does not handle.
    /// </summary>
    internal unsafe static int FormUnsupported1(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported2(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported3(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported4(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported5(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported6(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported7(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported8(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported9(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported10(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported11(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Resolves the form through the same +4 slot as FormHide and calls Refresh on it, then reports
    /// 0. The arguments and the result are not touched.
    /// </summary>
    internal unsafe static int FormRepaint(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        FormHandleDeref((FormHandle*)((byte*)(self) + 4)).Refresh();
        return 0;
    }
    internal unsafe static int FormUnsupported12(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported13(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported14(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported15(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported16(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported17(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported18(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported19(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported20(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported21(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported22(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported23(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported24(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported25(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported26(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported27(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported28(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported29(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported30(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FormUnsupported31(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Sets the scroll height from a point value. The value is converted to an int and cached 16
    /// bytes before the WForm, where FormGetScrollHeight reads it back. It is then scaled by the
    /// control's vertical DPI and written in pixels to the form's ScrollHeight. The other three
    /// scroll setters follow the same steps with their own cache offsets and DPI axis.
    /// </summary>
    internal unsafe static int FormSetScrollHeight(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // This negative status is returned as it stands only when @params is null, meaning no
        // argument was passed. Every path that has an argument overwrites hr.
        int hr = -2147221499;
        if (@params != null)
        {
            System.Drawing.Graphics graphics;
            TalretecVBA.tagTVariant* source;
            ushort vt = @params->vt;
            // Masking with 4095 (0xFFF) keeps the base type. A vt of VT_VARIANT (12) with the
            // by-reference flag 16384 (0x4000) set and the array flag 8192 (0x2000) clear means
            // the argument points at another variant. That pointer is read from offset 8, so the
            // conversion works on the caller's variant. Any other shape, including a by-reference
            // int, is passed to VariantToInt unchanged.
            if ((vt & 4095) == 12 && (vt & 16384) != 0 && (vt & 8192) == 0)
            {
                source = *((TalretecVBA.tagTVariant**)((byte*)(@params) + 8));
            }
            else
            {
                source = @params;
            }
            // A base type of VT_NULL (1) is accepted with status 0 and changes nothing, so the
            // cached value and the form's pixel value both stay as they were.
            if ((source->vt & 4095) != 1)
            {
                // VariantToInt converts the argument into the cached int. A negative hr stops here,
                // before any pixel value is written.
                hr = VariantToInt(source, ((int*)((byte*)(self) - 16)));
                if (hr >= 0)
                {
                    // Creates a Graphics for the control resolved 188 bytes before the WForm, only
                    // to read its DPI. The scaling therefore uses that control's DPI, which may
                    // differ from a default of 96.
                    graphics = ControlHandleDeref((ControlHandle*)((byte*)(self) - 188)).CreateGraphics();
                    double dpi = graphics.DpiY;
                    // Worked example: a cached value of 72 at 96 DPI gives 72 * 96 / 72 = 96
                    // pixels, and 10 at 96 DPI gives 13.33, which the int cast truncates toward
                    // zero to 13. The int is cast to float first, so the arithmetic runs in double
                    // once dpi is involved.
                    FormHandleDeref((FormHandle*)((byte*)(self) + 4)).ScrollHeight = ((int)(((float)(*((int*)((byte*)(self) - 16)))) * dpi / 72.000000d));
                    // The Graphics is disposed right after the single assignment. The null check
                    // comes after DpiY has already been read from it.
                    if (graphics != null)
                        ((System.IDisposable)graphics).Dispose();
                }
            }
            else
            {
                // Status 0 here reports the null argument as accepted, even though nothing was
                // stored.
                hr = 0;
            }
        }
        return hr;
    }
    /// <summary>
    /// Returns the cached point value from 16 bytes before the WForm through ReturnInt, not the
    /// pixel value held by the form. Reading the getter back after a set gives the number that was
    /// passed in, not the DPI-scaled one.
    /// </summary>
    internal unsafe static int FormGetScrollHeight(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnInt(((int*)((byte*)(self) - 16)), result);
    }
    /// <summary>
    /// Same steps as FormSetScrollHeight, but the cache is at -24 and the horizontal DPI is used,
    /// since this is a horizontal position.
    /// </summary>
    internal unsafe static int FormSetScrollLeft(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        int hr = -2147221499;
        if (@params != null)
        {
            System.Drawing.Graphics graphics;
            TalretecVBA.tagTVariant* source;
            ushort vt = @params->vt;
            if ((vt & 4095) == 12 && (vt & 16384) != 0 && (vt & 8192) == 0)
            {
                source = *((TalretecVBA.tagTVariant**)((byte*)(@params) + 8));
            }
            else
            {
                source = @params;
            }
            if ((source->vt & 4095) != 1)
            {
                hr = VariantToInt(source, ((int*)((byte*)(self) - 24)));
                if (hr >= 0)
                {
                    graphics = ControlHandleDeref((ControlHandle*)((byte*)(self) - 188)).CreateGraphics();
                    // DpiX, not DpiY: at 120 horizontal DPI a value of 36 points becomes 36 * 120
                    // / 72 = 60 pixels for ScrollLeft.
                    double dpi = graphics.DpiX;
                    FormHandleDeref((FormHandle*)((byte*)(self) + 4)).ScrollLeft = ((int)(((float)(*((int*)((byte*)(self) - 24)))) * dpi / 72.000000d));
                    if (graphics != null)
                        ((System.IDisposable)graphics).Dispose();
                }
            }
            else
            {
                hr = 0;
            }
        }
        return hr;
    }
    /// <summary>
    /// Reads the int cached at -24 by FormSetScrollLeft. Until a set succeeds, it returns whatever
    /// that memory already held.
    /// </summary>
    internal unsafe static int FormGetScrollLeft(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnInt(((int*)((byte*)(self) - 24)), result);
    }
    /// <summary>
    /// Same steps as FormSetScrollHeight, with the cache at -28 and the vertical DPI, since the top
    /// offset is a vertical measure.
    /// </summary>
    internal unsafe static int FormSetScrollTop(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        int hr = -2147221499;
        if (@params != null)
        {
            System.Drawing.Graphics graphics;
            TalretecVBA.tagTVariant* source;
            ushort vt = @params->vt;
            if ((vt & 4095) == 12 && (vt & 16384) != 0 && (vt & 8192) == 0)
            {
                source = *((TalretecVBA.tagTVariant**)((byte*)(@params) + 8));
            }
            else
            {
                source = @params;
            }
            if ((source->vt & 4095) != 1)
            {
                hr = VariantToInt(source, ((int*)((byte*)(self) - 28)));
                if (hr >= 0)
                {
                    graphics = ControlHandleDeref((ControlHandle*)((byte*)(self) - 188)).CreateGraphics();
                    // Top and Height both scale by DpiY, while Left and Width scale by DpiX.
                    double dpi = graphics.DpiY;
                    FormHandleDeref((FormHandle*)((byte*)(self) + 4)).ScrollTop = ((int)(((float)(*((int*)((byte*)(self) - 28)))) * dpi / 72.000000d));
                    if (graphics != null)
                        ((System.IDisposable)graphics).Dispose();
                }
            }
            else
            {
                hr = 0;
            }
        }
        return hr;
    }
    /// <summary>
    /// Reads the point value cached at -28 by FormSetScrollTop through ReturnInt.
    /// </summary>
    internal unsafe static int FormGetScrollTop(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnInt(((int*)((byte*)(self) - 28)), result);
    }
    /// <summary>
    /// Same steps as the other scroll setters, with the cache at -20 and the horizontal DPI. A
    /// VT_NULL argument again returns 0 and leaves both values unchanged.
    /// </summary>
    internal unsafe static int FormSetScrollWidth(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        int hr = -2147221499;
        if (@params != null)
        {
            System.Drawing.Graphics graphics;
            TalretecVBA.tagTVariant* source;
            ushort vt = @params->vt;
            if ((vt & 4095) == 12 && (vt & 16384) != 0 && (vt & 8192) == 0)
            {
                source = *((TalretecVBA.tagTVariant**)((byte*)(@params) + 8));
            }
            else
            {
                source = @params;
            }
            if ((source->vt & 4095) != 1)
            {
                hr = VariantToInt(source, ((int*)((byte*)(self) - 20)));
                if (hr >= 0)
                {
                    graphics = ControlHandleDeref((ControlHandle*)((byte*)(self) - 188)).CreateGraphics();
                    // Width is horizontal, so DpiX is used: 144 points at 96 DPI becomes 192
                    // pixels.
                    double dpi = graphics.DpiX;
                    FormHandleDeref((FormHandle*)((byte*)(self) + 4)).ScrollWidth = ((int)(((float)(*((int*)((byte*)(self) - 20)))) * dpi / 72.000000d));
                    if (graphics != null)
                        ((System.IDisposable)graphics).Dispose();
                }
            }
            else
            {
                hr = 0;
            }
        }
        return hr;
    }
    /// <summary>
    /// Returns the unscaled width cached at -20.
    /// </summary>
    internal unsafe static int FormGetScrollWidth(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnInt(((int*)((byte*)(self) - 20)), result);
    }
    internal unsafe static int FormUnsupported32(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Toggles the form's cursor between Help and Arrow. The decision reads the global
    /// Cursor.Current, not the form's own Cursor property, so the outcome depends on which cursor
    /// is current when the call is made.
    /// </summary>
    internal unsafe static int FormToggleHelpCursor(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        FormHandle* formHandle = ((FormHandle*)((byte*)(self) + 4));
        // Cursors.Help is one shared cursor instance, so comparing references with == is enough to
        // detect it.
        if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.Help)
        {
            FormHandleDeref(formHandle).Cursor = System.Windows.Forms.Cursors.Arrow;
        }
        else
        {
            FormHandleDeref(formHandle).Cursor = System.Windows.Forms.Cursors.Help;
        }
        // After switching the cursor, it still returns the status the unsupported members return,
        // not 0.
        return -2147221059;
    }
    /// <summary>
    /// Rebuilds a GCHandle from the 32-bit int in the slot and casts its target to
    /// WApplicationContext. The target is null for a slot that has had Init but no Assign. For a
    /// slot that has been freed, the zero value makes the GCHandle conversion throw
    /// InvalidOperationException. A target of another type throws InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.WApplicationContext ApplicationContextHandleDeref(ApplicationContextHandle* slot)
    {
        return (FensaFen.WApplicationContext)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)slot)).Target;
    }
    /// <summary>
    /// Has the same body as ApplicationContextHandleDeref and returns the same object.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.WApplicationContext ApplicationContextHandleValue(ApplicationContextHandle* slot)
    {
        return (FensaFen.WApplicationContext)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)slot)).Target;
    }
    /// <summary>
    /// Retargets the handle already in the slot instead of allocating a new one, so the slot's int
    /// does not change and the slot must have gone through Init first. GCHandle is a struct, but
    /// setting Target on the local copy writes to the runtime's handle, which every copy shares.
    /// </summary>
    [System.Security.SecurityCriticalAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal unsafe static ApplicationContextHandle* ApplicationContextHandleAssign(ApplicationContextHandle* slot, FensaFen.WApplicationContext target)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Frees the GCHandle and then zeroes the slot. Without the zeroing, a later Deref could
    /// rebuild a handle that has already been freed. With it, a second Free or a Deref fails on the
    /// zero value with InvalidOperationException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void ApplicationContextHandleFree(ApplicationContextHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Free();
        *((int*)(slot)) = 0;
    }
    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its pointer in the slot as a
    /// 32-bit int. Each Init needs one matching Free, or the handle is never released. Calling Init
    /// again on a live slot overwrites the only copy of the earlier handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static ApplicationContextHandle* ApplicationContextHandleInit(ApplicationContextHandle* slot)
    {
        *(int*)slot = (int)(void*)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        return slot;
    }
    /// <summary>
    /// Resolves a form slot to its managed FensaFen.Form. All form members above reach the form
    /// through this method.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Form FormHandleDeref(FormHandle* slot)
    {
        // Resolves the slot in the same way as the application-context helpers: a null target
        // yields null, and a freed, zeroed slot throws InvalidOperationException when the GCHandle
        // is rebuilt.
        return (FensaFen.Form)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)slot)).Target;
    }
    /// <summary>
    /// Points the form slot's existing handle at a new form. Passing null is allowed and leaves the
    /// handle allocated with no target, so Deref then returns null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static FormHandle* FormHandleAssign(FormHandle* slot, FensaFen.Form target)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Frees the form handle and sets the slot to 0. This must be the last operation on the slot
    /// until Init runs again.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void FormHandleFree(FormHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Free();
        *((int*)(slot)) = 0;
    }
    /// <summary>
    /// Sets up a form slot with an empty normal handle. The form members read the slot at +4 from
    /// the WForm, so that slot needs Init and Assign before any form member is called.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FormHandle* FormHandleInit(FormHandle* slot)
    {
        *(int*)slot = (int)(void*)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        return slot;
    }

    /// <summary>
    /// The members from here to FormSetEnabled treat the WForm as a WControl and forward to the
    /// shared control handlers. They return whatever status those handlers give.
    /// </summary>
    internal unsafe static int FormGetHeight(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // The cast does not move the pointer, so ControlGetHeight reads its control offsets from
        // the same address as the WForm. The same holds for each forwarder down to FormSetEnabled.
        return ControlGetHeight(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormSetHeight(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetHeight(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormGetWidth(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetWidth(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormSetWidth(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetWidth(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormGetLeft(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetLeft(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormSetLeft(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetLeft(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormGetTop(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetTop(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormSetTop(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetTop(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormGetCaption(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetCaption(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormSetCaption(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetCaption(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormGetHelpContextID(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetHelpContextID(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormSetHelpContextID(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetHelpContextID(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormGetTag(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetTag(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormSetTag(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetTag(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormGetEnabled(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetEnabled(((WControl*)(self)), @params, result);
    }
    internal unsafe static int FormSetEnabled(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetEnabled(((WControl*)(self)), @params, result);
    }

    /// <summary>
    /// Frame members return the unsupported status, except FrameGetObject.
    /// </summary>
    internal unsafe static int FrameUnsupported1(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // Returns the same fixed negative status as the form's unsupported members, without
        // reading any argument.
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported2(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported3(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Uses the same layout as FormGetObject: the IClass pointer sits 32 bytes before the WFrame,
    /// and ReturnDispatch fills result from it and supplies the status.
    /// </summary>
    internal unsafe static int FrameGetObject(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnDispatch((TalretecVBA.IClass**)((byte*)(self) - 32), result);
    }
    internal unsafe static int FrameUnsupported4(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported5(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported6(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported7(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported8(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported9(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported10(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported11(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported12(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported13(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported14(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported15(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported16(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported17(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported18(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported19(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported20(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported21(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported22(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported23(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported24(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported25(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported26(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported27(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported28(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported29(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported30(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported31(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported32(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported33(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported34(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported35(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported36(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported37(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported38(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported39(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported40(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported41(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported42(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported43(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported44(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported45(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported46(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported47(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported48(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported49(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported50(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported51(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported52(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported53(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported54(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported55(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported56(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported57(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported58(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int FrameUnsupported59(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Turns the 32-bit int in the slot back into a GCHandle and casts the target to Frame. It
    /// returns null when nothing has been assigned and throws once the slot has been freed and
    /// zeroed.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Frame FrameHandleDeref(FrameHandle* slot)
    {
        return (FensaFen.Frame)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)slot)).Target;
    }
    /// <summary>
    /// Has the same body as FrameHandleDeref.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Frame FrameHandleValue(FrameHandle* slot)
    {
        return (FensaFen.Frame)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)slot)).Target;
    }
    /// <summary>
    /// Retargets the frame slot's existing handle, so the slot must have gone through
    /// FrameHandleInit first. The slot pointer is returned unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static FrameHandle* FrameHandleAssign(FrameHandle* slot, FensaFen.Frame target)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Releases the frame handle and zeroes the slot, so a later resolve fails on the zero value
    /// instead of reaching a freed handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void FrameHandleFree(FrameHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Free();
        *((int*)(slot)) = 0;
    }
    /// <summary>
    /// Allocates an empty normal handle for a frame slot. It must be followed by exactly one
    /// FrameHandleFree.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FrameHandle* FrameHandleInit(FrameHandle* slot)
    {
        *(int*)slot = (int)(void*)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        return slot;
    }

    /// <summary>
    /// Passes the image to ReleaseObject through its ITalretecVBAUnknown view.
    /// </summary>
    internal unsafe static void ImageRelease(CTalretecVBAFormsImage* self)
    {
        // The pointer is reinterpreted without adjustment, so ReleaseObject receives the image's
        // own address as an ITalretecVBAUnknown.
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }
    /// <summary>
    /// Resolves an image slot to FensaFen.Image by the same GCHandle round trip as the form and
    /// frame helpers, with the same results for unassigned and freed slots.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Image ImageHandleDeref(ImageHandle* slot)
    {
        return (FensaFen.Image)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)slot)).Target;
    }
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Image ImageHandleValue(ImageHandle* slot)
    {
        return (FensaFen.Image)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)slot)).Target;
    }
    /// <summary>
    /// Changes only the target of the existing image handle. The slot's int and the handle's
    /// lifetime stay the same.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static ImageHandle* ImageHandleAssign(ImageHandle* slot, FensaFen.Image target)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Frees the image handle and writes 0 to the slot, which ends the slot's use until
    /// ImageHandleInit runs again.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void ImageHandleFree(ImageHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Free();
        *((int*)(slot)) = 0;
    }
    /// <summary>
    /// Stores a fresh, empty normal handle in an image slot. Calling it again without a Free in
    /// between overwrites the only reference to the earlier handle, so that handle is never
    /// released.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static ImageHandle* ImageHandleInit(ImageHandle* slot)
    {
        *(int*)slot = (int)(void*)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        return slot;
    }

    /// <summary>
    /// Reports success with 0 and does nothing else: self, the arguments and the result are left
    /// untouched, so any value already in result stays as it was.
    /// </summary>
    internal unsafe static int LabelNoOp1(WLabel* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return 0;
    }
}
