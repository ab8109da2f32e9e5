using System;

namespace FensaFen;

internal partial class Module1
{
    internal unsafe static int ixo(WReturnValue* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnVariant((TalretecVBA.VariantUtil.CVariant*)((byte*)(self) + 24), result);
    }

    /// <summary>
    /// Copies source into variant through VariantCopy, unless both pointers are the same slot, in
    /// which case nothing is copied.
    /// </summary>
    internal unsafe static TalretecVBA.VariantUtil.CVariant* ghg(TalretecVBA.VariantUtil.CVariant* variant, TalretecVBA.tagTVariant* source)
    {
        if ((void*)(variant) != (void*)(source))
        {
            // A negative hr is a failed COM status. The target then becomes VT_ERROR (10) carrying
            // that status, so the caller still receives a well-formed VARIANT instead of a
            // half-copied one.
            int hr = VariantCopy((TalretecVBA.tagTVariant*)(variant), source);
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
    internal unsafe static TalretecVBA.VariantUtil.CVariant* ghg(TalretecVBA.VariantUtil.CVariant* variant, float floatValue)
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
    internal unsafe static TalretecVBA.VariantUtil.CVariant* ghg(TalretecVBA.VariantUtil.CVariant* variant, int intValue)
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
    /// Stores a bool as VT_BOOL (11). COM VARIANT_TRUE is -1 (all bits set) and VARIANT_FALSE is 0,
    /// so true is written as -1 rather than 1.
    /// </summary>
    internal unsafe static TalretecVBA.VariantUtil.CVariant* ghg(TalretecVBA.VariantUtil.CVariant* variant, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool boolValue)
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
    internal unsafe static int iyx(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnDispatch((TalretecVBA.IClass**)((byte*)(self) - 32), result);
    }
    /// <summary>
    /// Hides the managed form behind the handle 4 bytes into the WForm. Always reports success (0).
    /// </summary>
    internal unsafe static int ize(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        jcn((FormHandle*)((byte*)(self) + 4)).HideForm();
        return 0;
    }
    /// <summary>
    /// Returns the same status as every other unsupported Form member, so scripts get one
    /// consistent error.
    /// </summary>
    internal unsafe static int izj(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int izk(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int izl(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int izm(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int izz(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jaa(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jac(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jad(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jae(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jaf(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jag(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Repaints the managed form. Always reports success (0).
    /// </summary>
    internal unsafe static int jah(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        jcn((FormHandle*)((byte*)(self) + 4)).Refresh();
        return 0;
    }
    internal unsafe static int jai(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jaj(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jak(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jal(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jam(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jan(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jao(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jap(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jaq(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jar(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jas(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jat(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jau(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jav(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jaw(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jax(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jay(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jaz(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jba(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jbb(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Setter for ScrollHeight. The value arrives in points, is cached as an int 16 bytes before
    /// the WForm, and is pushed to the form in pixels.
    /// </summary>
    internal unsafe static int jbi(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // This status is returned unchanged when no argument is passed.
        int hr = -2147221499;
        if (@params != null)
        {
            System.Drawing.Graphics graphics;
            TalretecVBA.tagTVariant* source;
            ushort vt = ((TalretecVBA.tagTVariant*)(@params))->vt;
            // A by-reference VARIANT (VT_BYREF | VT_VARIANT, not VT_ARRAY) holds a pointer at
            // offset 8, so the value is read through that pointer. Any other argument is read
            // directly.
            if ((((ushort)(((ushort)(vt & unchecked((int)4095)))) == 12) && ((vt & 16384) != 0)) && ((vt & 8192) == 0))
            {
                source = *((TalretecVBA.tagTVariant**)((byte*)(@params) + 8));
            }
            else
            {
                source = @params;
            }
            // VT_NULL (1 after masking with VT_TYPEMASK 4095) is accepted as a no-op success. The
            // cached value and the form are left untouched.
            if ((((ushort)(((TalretecVBA.tagTVariant*)(source))->vt & unchecked((int)4095))) != 1))
            {
                // VariantToInt converts the argument into the cached int. A negative hr stops here,
                // before any pixel value is written.
                hr = VariantToInt(source, ((int*)((byte*)(self) - 16)));
                if (hr >= 0)
                {
                    // The Graphics object is needed only for its DPI and is disposed right after
                    // use.
                    graphics = ControlHandleDeref((ControlHandle*)((byte*)(self) - 188)).CreateGraphics();
                    double dpi = graphics.DpiY;
                    // A point is 1/72 inch, so pixels = points * DPI / 72. For example, 150 points
                    // at 96 DPI gives 200 px, and 10 points gives 13.33, truncated to 13. Vertical
                    // values use DpiY.
                    jcn((FormHandle*)((byte*)(self) + 4)).ScrollHeight = ((int)(((float)(*((int*)((byte*)(self) - 16)))) * dpi / 72.000000d));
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
    /// Getter for ScrollHeight. It returns the cached point value, not the form's pixel value, so a
    /// script reads back exactly what it wrote.
    /// </summary>
    internal unsafe static int jbj(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnInt(((int*)((byte*)(self) - 16)), result);
    }
    /// <summary>
    /// Setter for ScrollLeft. It works like the ScrollHeight setter but caches at 24 bytes before
    /// the WForm and uses DpiX, because this is a horizontal measure.
    /// </summary>
    internal unsafe static int jbm(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        int hr = -2147221499;
        if (@params != null)
        {
            System.Drawing.Graphics graphics;
            TalretecVBA.tagTVariant* source;
            ushort vt = ((TalretecVBA.tagTVariant*)(@params))->vt;
            if ((((ushort)(((ushort)(vt & unchecked((int)4095)))) == 12) && ((vt & 16384) != 0)) && ((vt & 8192) == 0))
            {
                source = *((TalretecVBA.tagTVariant**)((byte*)(@params) + 8));
            }
            else
            {
                source = @params;
            }
            if ((((ushort)(((TalretecVBA.tagTVariant*)(source))->vt & unchecked((int)4095))) != 1))
            {
                hr = VariantToInt(source, ((int*)((byte*)(self) - 24)));
                if (hr >= 0)
                {
                    graphics = ControlHandleDeref((ControlHandle*)((byte*)(self) - 188)).CreateGraphics();
                    double dpi = graphics.DpiX;
                    jcn((FormHandle*)((byte*)(self) + 4)).ScrollLeft = ((int)(((float)(*((int*)((byte*)(self) - 24)))) * dpi / 72.000000d));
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
    /// Getter for ScrollLeft. It returns the cached point value.
    /// </summary>
    internal unsafe static int jbn(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnInt(((int*)((byte*)(self) - 24)), result);
    }
    /// <summary>
    /// Setter for ScrollTop. It caches at 28 bytes before the WForm and uses DpiY, because this is
    /// a vertical measure.
    /// </summary>
    internal unsafe static int jbq(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        int hr = -2147221499;
        if (@params != null)
        {
            System.Drawing.Graphics graphics;
            TalretecVBA.tagTVariant* source;
            ushort vt = ((TalretecVBA.tagTVariant*)(@params))->vt;
            if ((((ushort)(((ushort)(vt & unchecked((int)4095)))) == 12) && ((vt & 16384) != 0)) && ((vt & 8192) == 0))
            {
                source = *((TalretecVBA.tagTVariant**)((byte*)(@params) + 8));
            }
            else
            {
                source = @params;
            }
            if ((((ushort)(((TalretecVBA.tagTVariant*)(source))->vt & unchecked((int)4095))) != 1))
            {
                hr = VariantToInt(source, ((int*)((byte*)(self) - 28)));
                if (hr >= 0)
                {
                    graphics = ControlHandleDeref((ControlHandle*)((byte*)(self) - 188)).CreateGraphics();
                    double dpi = graphics.DpiY;
                    jcn((FormHandle*)((byte*)(self) + 4)).ScrollTop = ((int)(((float)(*((int*)((byte*)(self) - 28)))) * dpi / 72.000000d));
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
    /// Getter for ScrollTop. It returns the cached point value.
    /// </summary>
    internal unsafe static int jbr(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnInt(((int*)((byte*)(self) - 28)), result);
    }
    /// <summary>
    /// Setter for ScrollWidth. It caches at 20 bytes before the WForm and uses DpiX, because this
    /// is a horizontal measure.
    /// </summary>
    internal unsafe static int jbu(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        int hr = -2147221499;
        if (@params != null)
        {
            System.Drawing.Graphics graphics;
            TalretecVBA.tagTVariant* source;
            ushort vt = ((TalretecVBA.tagTVariant*)(@params))->vt;
            if ((((ushort)(((ushort)(vt & unchecked((int)4095)))) == 12) && ((vt & 16384) != 0)) && ((vt & 8192) == 0))
            {
                source = *((TalretecVBA.tagTVariant**)((byte*)(@params) + 8));
            }
            else
            {
                source = @params;
            }
            if ((((ushort)(((TalretecVBA.tagTVariant*)(source))->vt & unchecked((int)4095))) != 1))
            {
                hr = VariantToInt(source, ((int*)((byte*)(self) - 20)));
                if (hr >= 0)
                {
                    graphics = ControlHandleDeref((ControlHandle*)((byte*)(self) - 188)).CreateGraphics();
                    double dpi = graphics.DpiX;
                    jcn((FormHandle*)((byte*)(self) + 4)).ScrollWidth = ((int)(((float)(*((int*)((byte*)(self) - 20)))) * dpi / 72.000000d));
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
    /// Getter for ScrollWidth. It returns the cached point value.
    /// </summary>
    internal unsafe static int jbv(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnInt(((int*)((byte*)(self) - 20)), result);
    }
    internal unsafe static int jby(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Switches the form's cursor between Help and Arrow. The decision is based on Cursor.Current,
    /// not on the form's own Cursor property. The toggle still takes effect even though the
    /// unsupported status is returned.
    /// </summary>
    internal unsafe static int jch(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        FormHandle* formHandle = ((FormHandle*)((byte*)(self) + 4));
        System.Windows.Forms.Cursor current = System.Windows.Forms.Cursor.Current;
        if (current == System.Windows.Forms.Cursors.Help)
        {
            jcn(formHandle).Cursor = System.Windows.Forms.Cursors.Arrow;
        }
        else
        {
            jcn(formHandle).Cursor = System.Windows.Forms.Cursors.Help;
        }
        return -2147221059;
    }
    /// <summary>
    /// Reads the GCHandle whose value is stored as a 32-bit int in the slot and returns its target
    /// as a WApplicationContext.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.WApplicationContext jci(ApplicationContextHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        return ((FensaFen.WApplicationContext)(handle.Target));
    }
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.WApplicationContext jcj(ApplicationContextHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        return ((FensaFen.WApplicationContext)(handle.Target));
    }
    /// <summary>
    /// Retargets the existing handle in place. The slot keeps the same handle value.
    /// </summary>
    [System.Security.SecurityCriticalAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal unsafe static ApplicationContextHandle* jck(ApplicationContextHandle* slot, FensaFen.WApplicationContext target)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Frees the handle and then zeroes the slot, so the slot no longer refers to the released
    /// handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void jcl(ApplicationContextHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Free();
        *((int*)(slot)) = 0;
    }
    /// <summary>
    /// Allocates a handle with no target and stores it in the slot. Its target is set later through
    /// the retargeting method.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static ApplicationContextHandle* jcm(ApplicationContextHandle* slot)
    {
        System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int*)(slot)) = ((int)(void*)(pointer));
        return slot;
    }
    /// <summary>
    /// Resolves a form slot to its managed FensaFen.Form. All form members above reach the form
    /// through this method.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Form jcn(FormHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        return ((FensaFen.Form)(handle.Target));
    }
    /// <summary>
    /// Retargets the form handle in place.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static FormHandle* jco(FormHandle* slot, FensaFen.Form target)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Frees the form handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void jcp(FormHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Free();
        *((int*)(slot)) = 0;
    }
    /// <summary>
    /// Allocates an empty form handle and stores it in the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FormHandle* jcq(FormHandle* slot)
    {
        System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int*)(slot)) = ((int)(void*)(pointer));
        return slot;
    }

    /// <summary>
    /// The members from here to jeb treat the WForm as a WControl and forward to the shared control
    /// handlers. They return whatever status those handlers give.
    /// </summary>
    internal unsafe static int jdm(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetHeight(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdn(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetHeight(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdo(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetWidth(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdp(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetWidth(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdq(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetLeft(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdr(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetLeft(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jds(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetTop(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdt(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetTop(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdu(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetCaption(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdv(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetCaption(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdw(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetHelpContextID(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdx(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetHelpContextID(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdy(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetTag(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jdz(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetTag(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jea(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlGetEnabled(((WControl*)(self)), @params, result);
    }
    internal unsafe static int jeb(WForm* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ControlSetEnabled(((WControl*)(self)), @params, result);
    }

    /// <summary>
    /// Frame members return the unsupported status, except jev.
    /// </summary>
    internal unsafe static int jej(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jer(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jes(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Resolves through the IClass pointer 32 bytes before the WFrame, using the same layout as the
    /// matching Form member.
    /// </summary>
    internal unsafe static int jev(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return ReturnDispatch((TalretecVBA.IClass**)((byte*)(self) - 32), result);
    }
    internal unsafe static int jew(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jex(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfa(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jff(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfg(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfh(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfi(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfj(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfk(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfx(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfy(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jfz(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jga(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgb(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgc(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgd(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jge(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgf(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgg(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgh(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgi(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgj(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgk(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgl(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgm(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgn(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgo(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgp(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgs(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgt(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgu(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgv(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgw(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgx(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgy(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jgz(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jha(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhb(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhc(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhd(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhe(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhf(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhg(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhh(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhi(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhj(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhk(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhl(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhm(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhn(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jho(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhp(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhq(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhr(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jhs(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    internal unsafe static int jht(WFrame* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return -2147221059;
    }
    /// <summary>
    /// Handle helpers for Frame slots. They follow the same allocate, retarget and free rules as
    /// the Form slot helpers.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Frame jhu(FrameHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        return ((FensaFen.Frame)(handle.Target));
    }
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Frame jhv(FrameHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        return ((FensaFen.Frame)(handle.Target));
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static FrameHandle* jhw(FrameHandle* slot, FensaFen.Frame target)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Frees the frame handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void jhx(FrameHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Free();
        *((int*)(slot)) = 0;
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FrameHandle* jhy(FrameHandle* slot)
    {
        System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int*)(slot)) = ((int)(void*)(pointer));
        return slot;
    }

    /// <summary>
    /// Passes the image to ReleaseObject through its ITalretecVBAUnknown view.
    /// </summary>
    internal unsafe static void jij(CTalretecVBAFormsImage* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }
    /// <summary>
    /// Handle helpers for Image slots. They follow the same rules as the Form and Frame slot
    /// helpers.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Image jjn(ImageHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        return ((FensaFen.Image)(handle.Target));
    }
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static FensaFen.Image jjo(ImageHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        return ((FensaFen.Image)(handle.Target));
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static ImageHandle* jjp(ImageHandle* slot, FensaFen.Image target)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Target = target;
        return slot;
    }
    /// <summary>
    /// Frees the image handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecurityCriticalAttribute()]
    internal unsafe static void jjq(ImageHandle* slot)
    {
        System.IntPtr pointer = new System.IntPtr(*((int*)(slot)));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(pointer));
        handle.Free();
        *((int*)(slot)) = 0;
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Security.SecuritySafeCriticalAttribute()]
    internal unsafe static ImageHandle* jjr(ImageHandle* slot)
    {
        System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int*)(slot)) = ((int)(void*)(pointer));
        return slot;
    }

    internal unsafe static int jlq(WLabel* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        return 0;
    }
}
