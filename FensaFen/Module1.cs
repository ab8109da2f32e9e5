using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using TalretecVBA;
using TalretecVBA.Storage;
using TalretecVBA.Storage.Forms;

namespace FensaFen;

internal partial class Module1
{
    /// <summary>
    /// Puts the iterator back to the empty state by clearing the pointer it holds.
    /// </summary>
    internal static unsafe PointerIterator* PointerIteratorInit(PointerIterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe TalretecVBA.ITypeLib* ITypeLibPointerGet(ITypeLibPointer* self)
    {
        return (TalretecVBA.ITypeLib*)(*(int*)self);
    }

    /// <summary>
    /// True only when the stored pointer is non-zero. Check this before dereferencing what
    /// ITypeLibPointerGet returns.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ITypeLibPointerIsSet(ITypeLibPointer* self)
    {
        return *(int*)self != 0;
    }

    internal static unsafe WControlEventListener* EventListenerPointerGet(WControlEventListenerPointer* self)
    {
        return (WControlEventListener*)(*(int*)self);
    }

    internal static unsafe WControlEventListener* EventListenerPointerDeref(WControlEventListenerPointer* self)
    {
        return (WControlEventListener*)(*(int*)self);
    }

    /// <summary>
    /// Clears the stored listener pointer, so EventListenerPointerGet and EventListenerPointerDeref
    /// return null until it is set again.
    /// </summary>
    internal static unsafe WControlEventListenerPointer* EventListenerPointerClear(WControlEventListenerPointer* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe IClass* IClassPointerGet(IClassPointer* self)
    {
        return (IClass*)(*(int*)self);
    }

    internal static unsafe IClass* IClassPointerDeref(IClassPointer* self)
    {
        return (IClass*)(*(int*)self);
    }

    /// <summary>
    /// True only when the stored class pointer is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IClassPointerIsSet(IClassPointer* self)
    {
        return *(int*)self != 0;
    }

    internal static unsafe IClassPointer* IClassPointerClear(IClassPointer* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Looks for _Ch from index _Off and returns its index, or uint.MaxValue when it is not found
    /// or when _Off is not below the stored size. Example: with "abc" and a search for 'c' from 1,
    /// the result is 2.
    /// </summary>
    internal static unsafe uint WStringFindChar(std.wstring* self, ushort _Ch, uint _Off)
    {
        ushort* buffer = (ushort*)self;
        int isLarge;
        // The word at +20 is the capacity. Below 8, the characters sit inline at the start of the
        // object. From 8 up, the first word points to a heap buffer. The threshold has to agree
        // with WStringSetEmpty, which resets the capacity to 7.
        if (8U > (uint)(*(int*)((nint)self + 20)))
        {
            isLarge = 0;
        }
        else
        {
            isLarge = 1;
        }
        if ((byte)isLarge != 0)
        {
            buffer = (ushort*)(*(int*)self);
        }
        uint result = uint.MaxValue;
        // The word at +16 is the current length in characters, not in bytes.
        uint size = (uint)(*(int*)((nint)self + 16));
        if (_Off < size)
        {
            uint remaining = size - _Off;
            // The offset is scaled by 2 because each character is 2 bytes wide.
            ushort* current = (ushort*)((int)(_Off * 2U) + (nint)buffer);
            while (0U < remaining)
            {
                if (*current == _Ch)
                {
                    if (current != null)
                    {
                        // The byte distance is halved to give a character index.
                        result = (uint)(int)((nint)current - (nint)buffer >> 1);
                    }
                    break;
                }
                current = (ushort*)((nint)current + 2);
                remaining -= 1U;
            }
        }
        return result;
    }

    /// <summary>
    /// Same search as WStringFindChar, but on a raw buffer of _Hay_size characters. It also returns
    /// uint.MaxValue when _Start_at is at or past the end.
    /// </summary>
    internal static unsafe uint WCharBufferFindChar(ushort* _Haystack, uint _Hay_size, uint _Start_at, ushort _Ch)
    {
        if (_Start_at < _Hay_size)
        {
            uint remaining = _Hay_size - _Start_at;
            ushort* current = (ushort*)((int)(_Start_at * 2U) + (nint)_Haystack);
            while (0U < remaining)
            {
                if (*current == _Ch)
                {
                    if (current != null)
                    {
                        return (uint)(int)((nint)current - (nint)_Haystack >> 1);
                    }
                    break;
                }
                current = (ushort*)((nint)current + 2);
                remaining -= 1U;
            }
        }
        return uint.MaxValue;
    }

    /// <summary>
    /// Returns a pointer to the first of _Count characters that equals *_Ch, or null. A count of
    /// zero always gives null.
    /// </summary>
    internal static unsafe ushort* WCharFind(ushort* _First, uint _Count, ushort* _Ch)
    {
        ushort* current;
        uint remaining = _Count;
        for (current = _First; 0U < _Count; _Count = remaining)
        {
            if (*current == *_Ch)
            {
                return current;
            }
            current = (ushort*)((nint)current + 2);
            remaining -= 1U;
        }
        return null;
    }

    /// <summary>
    /// Scans at most _N characters and does not stop at a terminator. It returns a pointer to the
    /// match or null.
    /// </summary>
    internal static unsafe ushort* wmemchr(ushort* _S, ushort _C, uint _N)
    {
        while (0U < _N)
        {
            if (*_S == _C)
            {
                return _S;
            }
            _S = (ushort*)((nint)_S + 2);
            _N -= 1U;
        }
        return null;
    }

    /// <summary>
    /// Increments the counter at +4 and returns the new value. Example: 2 becomes 3 and 3 is
    /// returned.
    /// </summary>
    internal static unsafe uint EventListenerAddRef(WControlEventListener* self)
    {
        uint count = (uint)(*(int*)((nint)self + 4) + 1);
        *(int*)((nint)self + 4) = (int)count;
        return count;
    }

    /// <summary>
    /// Copying onto itself is skipped. If the copy fails, the target is set to variant type 10 with
    /// the failing HRESULT stored at +8, so callers see an error value rather than partial data.
    /// </summary>
    internal static unsafe TalretecVBA.VariantUtil.CVariant* CVariantAssign(TalretecVBA.VariantUtil.CVariant* self, TalretecVBA.VariantUtil.CVariant* varSrc)
    {
        if ((nint)self != (nint)varSrc)
        {
            int hr = VariantCopy((tagTVariant*)self, (tagTVariant*)varSrc);
            if (hr < 0)
            {
                *(short*)self = 10;
                *(int*)((nint)self + 8) = hr;
            }
        }
        return self;
    }

    internal static unsafe std.WStringIterator* WStringIteratorIdentity(std.WStringIterator* self)
    {
        return self;
    }

    /// <summary>
    /// Resets to an empty inline string with length 0, capacity 7 and a terminating zero in the
    /// first character. WStringFindChar treats a capacity of 7 as inline storage.
    /// </summary>
    internal static unsafe void WStringSetEmpty(std.wstring* self)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 7;
        *(short*)self = 0;
    }

    /// <summary>
    /// _N counts characters. It is doubled into a byte count for memmove, so overlapping ranges are
    /// allowed.
    /// </summary>
    internal static unsafe ushort* wmemmove(ushort* _S1, ushort* _S2, uint _N)
    {
        ushort* result = (ushort*)Module1.memmove(_S1, (void*)_S2, _N << 1);
        return result;
    }

    internal static unsafe ushort* WCharCopy(ushort* _First1, ushort* _First2, uint _Count)
    {
        ushort* result = (ushort*)Module1.memmove(_First1, (void*)_First2, _Count << 1);
        return result;
    }

    internal static uint SizeIdentity(uint _Len)
    {
        return _Len;
    }

    /// <summary>
    /// Returns the number of characters before the zero terminator. An empty string gives 0.
    /// </summary>
    internal static unsafe uint WCharLength(ushort* _First)
    {
        ushort* current = _First;
        if (*(short*)_First != 0)
        {
            do
            {
                current = (ushort*)((nint)current + 2);
            }
            while (*(short*)current != 0);
        }
        return (uint)(int)((nint)current - (nint)_First >> 1);
    }

    /// <summary>
    /// Hands the string pointer over to the caller and clears the holder, so the holder no longer
    /// refers to it.
    /// </summary>
    internal static unsafe ushort* StrHolderDetach(TalretecVBA.VariantUtil.Internal.StrHolder* self)
    {
        ushort* str = (ushort*)(*(int*)self);
        *(int*)self = 0;
        return str;
    }

    /// <summary>
    /// Copies the first two words from pData, or zeros them when pData is null. The third word is
    /// always cleared.
    /// </summary>
    internal static unsafe TControlData* TControlDataInit(TControlData* self, TControlData* pData)
    {
        if (pData != null)
        {
            *(int*)self = *(int*)pData;
            *(int*)((nint)self + 4) = *(int*)((nint)pData + 4);
        }
        else
        {
            *(int*)self = 0;
            *(int*)((nint)self + 4) = 0;
        }
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Always runs ControlInfosDestructor on the object. Bit 0 of flags decides whether its 12
    /// bytes are also freed. The pointer is returned either way and must not be used after a free.
    /// </summary>
    internal static unsafe void* ControlInfosDelete(_stControlInfos* self, uint flags)
    {
        ControlInfosDestructor(self);
        if ((flags & 1U) != 0U)
        {
            Module1.delete(self, 12u);
        }
        return self;
    }

    /// <summary>
    /// Clears the collection at +208 and the counters at +244 to +264. This includes the
    /// option/checkbox count at +260 and the toggle count at +264 that ControlsAddGrouped depends
    /// on.
    /// </summary>
    internal static unsafe void ControlsReset(WControls* self)
    {
        StringIntMapClear((std.StringIntMap*)((nint)self + 208));
        *(int*)((nint)self + 260) = 0;
        *(int*)((nint)self + 264) = 0;
        *(int*)((nint)self + 244) = 0;
        *(int*)((nint)self + 248) = 0;
        *(int*)((nint)self + 252) = 0;
        *(int*)((nint)self + 256) = 0;
    }

    /// <summary>
    /// Bit 4 gives 1 and bit 8 adds 2, so both bits give 3 and no flag or a null pointer gives 0.
    /// </summary>
    internal static unsafe int ControlsKeepScrollBarsVisibleFromFlags(WControls* self, FormScrollBarFlags* flag)
    {
        int scrollBars = 0;
        if (flag != null)
        {
            uint flags = (uint)(*(int*)flag);
            int horizontal;
            if ((flags & 4U) == 0U)
            {
                horizontal = scrollBars;
            }
            else
            {
                horizontal = 1;
            }
            scrollBars = horizontal;
            if ((flags & 8U) != 0U)
            {
                fmScrollBars fmScrollBars = (fmScrollBars)(scrollBars & 1 | 2);
                scrollBars = (int)fmScrollBars;
            }
        }
        return scrollBars;
    }

    /// <summary>
    /// Same mapping as ControlsKeepScrollBarsVisibleFromFlags but reads bits 1 and 2. Example:
    /// flags 3 gives 3, flags 2 gives 2.
    /// </summary>
    internal static unsafe int ControlsScrollBarsFromFlags(WControls* self, FormScrollBarFlags* flag)
    {
        int scrollBars = 0;
        if (flag != null)
        {
            uint flags = (uint)(*(int*)flag);
            int horizontal;
            if ((flags & 1U) == 0U)
            {
                horizontal = scrollBars;
            }
            else
            {
                horizontal = 1;
            }
            scrollBars = horizontal;
            if ((flags & 2U) != 0U)
            {
                fmScrollBars fmScrollBars = (fmScrollBars)(scrollBars & 1 | 2);
                scrollBars = (int)fmScrollBars;
            }
        }
        return scrollBars;
    }

    /// <summary>
    /// Element count of the pointer array at +16, computed as (end - begin) / 4 because each
    /// element is a 4-byte pointer.
    /// </summary>
    internal static unsafe uint ControlsItemCount(WControls* self)
    {
        return (uint)(*(int*)((nint)self + 16 + 4) - *(int*)((nint)self + 16) >> 2);
    }

    /// <summary>
    /// This and the following handlers with the same signature all return the same fixed failing
    /// HRESULT and never write to result.
    /// </summary>
    internal static unsafe int ControlsUnsupported1(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported2(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported3(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported4(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported5(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported6(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported7(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported8(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported9(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported10(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported11(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    internal static unsafe int ControlsUnsupported12(WControls* self, tagTVariant* @params, tagTVariant* result)
    {
        return -2147221059;
    }

    /// <summary>
    /// Adds the control and brings it to the front. Check boxes, option buttons and toggle buttons
    /// stay there. Any other control is moved just behind the first Frame, MultiPage or ListBox it
    /// overlaps, so that container still draws above it. Rectangles are compared in the client
    /// coordinates of the control at +84.
    /// </summary>
    internal static unsafe void ControlsAddBehindContainer(WControls* self, clsIDCacheIndex clsID, System.Windows.Forms.Control pSource)
    {
        ControlCollectionHandleDeref((ControlCollectionHandle*)((nint)self + 204)).Add(pSource);
        pSource.BringToFront();
        switch (clsID)
        {
        case clsIDCacheIndex.clsIDAccess_Checkbox:
        case clsIDCacheIndex.clsIDAccess_OptionButton:
        case clsIDCacheIndex.clsIDAccess_ToggleButton:
            break;
        default:
        {
            Rectangle clientRectangle = pSource.ClientRectangle;
            Rectangle screenRectangle = pSource.RectangleToScreen(clientRectangle);
            Rectangle sourceRectangle = ControlHandleDeref((ControlHandle*)((nint)self + 84)).RectangleToClient(screenRectangle);
            // The loop bound comes from the collection at +204, while the controls are read from
            // the control at +84. Both must refer to the same set, or the indexing goes out of
            // step.
            int count = ControlCollectionHandleDeref((ControlCollectionHandle*)((nint)self + 204)).Count;
            for (int index = 0; index < count; index++)
            {
                System.Windows.Forms.Control control = ControlHandleDeref((ControlHandle*)((nint)self + 84)).Controls[index];
                if (control == pSource)
                {
                    continue;
                }
                Rectangle controlClientRectangle = control.ClientRectangle;
                Rectangle controlScreenRectangle = control.RectangleToScreen(controlClientRectangle);
                Rectangle controlRectangle = ControlHandleDeref((ControlHandle*)((nint)self + 84)).RectangleToClient(controlScreenRectangle);
                if (sourceRectangle.IntersectsWith(controlRectangle))
                {
                    Type type = control.GetType();
                    if (type == typeof(Frame) || type == typeof(MultiPage) || type == typeof(ListBox))
                    {
                        // In Windows Forms a lower child index is nearer the front; the new control
                        // is taken out from index 0, so index puts it directly behind the container.
                        ControlCollectionHandleDeref((ControlCollectionHandle*)((nint)self + 204)).SetChildIndex(pSource, index);
                        break;
                    }
                }
            }
            break;
        }
        }
    }

    /// <summary>
    /// Keeps controls grouped by z-order: option buttons and check boxes first, then toggle
    /// buttons, then everything else. +260 counts the first group plus the toggles, and +264 counts
    /// the toggles.
    /// </summary>
    internal static unsafe void ControlsAddGrouped(WControls* self, clsIDCacheIndex clsID, System.Windows.Forms.Control pSource)
    {
        ControlCollectionHandle* controls = (ControlCollectionHandle*)((nint)self + 204);
        ControlCollectionHandleDeref(controls).Add(pSource);
        if (clsID != clsIDCacheIndex.clsIDAccess_Checkbox && clsID != clsIDCacheIndex.clsIDAccess_OptionButton)
        {
            if (clsID == clsIDCacheIndex.clsIDAccess_ToggleButton)
            {
                // The first toggle goes to the front. Later toggles go to position toggleCount,
                // behind the earlier ones. Each toggle also raises +260, so other controls are
                // placed after it.
                int toggleCount = *(int*)((nint)self + 264);
                if (toggleCount == 0)
                {
                    pSource.BringToFront();
                    *(int*)((nint)self + 264) = *(int*)((nint)self + 264) + 1;
                }
                else
                {
                    int childIndex = toggleCount;
                    *(int*)((nint)self + 264) = toggleCount + 1;
                    ControlCollectionHandleDeref(controls).SetChildIndex(pSource, childIndex);
                }
                *(int*)((nint)self + 260) = *(int*)((nint)self + 260) + 1;
            }
            else
            {
                // Example: with 2 option buttons added and then 1 toggle, +260 is 3 and +264 is 1.
                // A text box then goes to index 3, directly behind the grouped block.
                ControlCollectionHandleDeref(controls).SetChildIndex(pSource, *(int*)((nint)self + 260));
            }
        }
        else
        {
            // The first option button or check box goes to the front, and later ones are placed
            // after the earlier ones in the order they were added.
            int optionCount = *(int*)((nint)self + 260);
            if (optionCount == 0)
            {
                pSource.BringToFront();
                *(int*)((nint)self + 260) = *(int*)((nint)self + 260) + 1;
            }
            else
            {
                int childIndex = optionCount;
                *(int*)((nint)self + 260) = optionCount + 1;
                ControlCollectionHandleDeref(controls).SetChildIndex(pSource, childIndex);
            }
        }
    }

    /// <summary>
    /// Orders two iterators by comparing their addresses as unsigned values.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IClassVectorConstIteratorLess(std.IClassVectorConstIterator* self, std.IClassVectorConstIterator* _Right)
    {
        return (uint)(*(int*)self) < (uint)(*(int*)_Right);
    }

    internal static unsafe IClass** IClassVectorIteratorDeref(std.IClassVectorIterator* self)
    {
        return (IClass**)(*(int*)self);
    }

    internal static unsafe std.IClassVectorIterator* IClassVectorIteratorInit(std.IClassVectorIterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe std.IntStringMapInitList* IntStringMapInitListInit(std.IntStringMapInitList* self, std.IntStringPair* _First_arg, std.IntStringPair* _Last_arg)
    {
        *(int*)self = (int)_First_arg;
        *(int*)((nint)self + 4) = (int)_Last_arg;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IntStringMapConstIteratorNotEquals(std.IntStringMapConstIterator* self, std.IntStringMapConstIterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    internal static unsafe std.IntStringMapIterator* IntStringMapIteratorNext(std.IntStringMapIterator* self)
    {
        TreeIteratorNext((std.TreeIteratorBase*)self);
        return self;
    }

    internal static unsafe std.IntStringPair* IntStringMapIteratorDeref(std.IntStringMapIterator* self)
    {
        // The element stored in a node starts 16 bytes past the node address.
        return (std.IntStringPair*)(*(int*)self + 16);
    }

    internal static unsafe std.IntStringMapIterator* IntStringMapEnd(std.IntStringMap* self, std.IntStringMapIterator* target)
    {
        *(int*)target = *(int*)self;
        return target;
    }

    internal static unsafe std.StringStringMapInitList* StringStringMapInitListInit(std.StringStringMapInitList* self, std.StringStringPair* _First_arg, std.StringStringPair* _Last_arg)
    {
        *(int*)self = (int)_First_arg;
        *(int*)((nint)self + 4) = (int)_Last_arg;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringStringMapConstIteratorNotEquals(std.StringStringMapConstIterator* self, std.StringStringMapConstIterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    internal static unsafe std.StringStringPair* StringStringMapIteratorDeref(std.StringStringMapIterator* self)
    {
        return (std.StringStringPair*)(*(int*)self + 16);
    }

    internal static unsafe std.StringStringMapIterator* StringStringMapEnd(std.StringStringMap* self, std.StringStringMapIterator* target)
    {
        *(int*)target = *(int*)self;
        return target;
    }

    /// <summary>
    /// Reads the Page object from the GC handle stored in the first word. The handle must have been
    /// allocated first.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Page PageHandleValue(PageHandle* self)
    {
        nint value = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)(IntPtr)value;
        return (Page)gCHandle.Target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ControlInfoVectorConstIteratorNotEquals(std.ControlInfoVectorConstIterator* self, std.ControlInfoVectorConstIterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    internal static unsafe _stControlInfos** ControlInfoVectorIteratorDeref(std.ControlInfoVectorIterator* self)
    {
        return (_stControlInfos**)(*(int*)self);
    }

    internal static unsafe std.ControlInfoVectorIterator* ControlInfoVectorIteratorInit(std.ControlInfoVectorIterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Checks the index against the count (end - begin) / 4 and calls ThrowInvalidVectorSubscript
    /// when it is out of range. Example: begin 0x1000 and end 0x100C hold 3 elements, so position 3
    /// fails.
    /// </summary>
    internal static unsafe _stControlInfos** ControlInfoVectorAt(std.ControlInfoVector* self, uint _Pos)
    {
        int first = *(int*)self;
        if ((uint)(*(int*)((nint)self + 4) - first >> 2) <= _Pos)
        {
            Module1.ThrowInvalidVectorSubscript();
        }
        return (_stControlInfos**)((int)(_Pos * 4U) + first);
    }

    internal static unsafe uint ControlInfoVectorSize(std.ControlInfoVector* self)
    {
        return (uint)(*(int*)((nint)self + 4) - *(int*)self >> 2);
    }

    internal static unsafe std.ControlInfoVectorIterator* ControlInfoVectorEnd(std.ControlInfoVector* self, std.ControlInfoVectorIterator* target)
    {
        *(int*)target = *(int*)((nint)self + 4);
        return target;
    }

    internal static unsafe std.ControlInfoVectorIterator* ControlInfoVectorBegin(std.ControlInfoVector* self, std.ControlInfoVectorIterator* target)
    {
        *(int*)target = *(int*)self;
        return target;
    }

    /// <summary>
    /// Empties the array by moving end back to begin. Capacity is kept.
    /// </summary>
    internal static unsafe void ControlInfoVectorClear(std.ControlInfoVector* self)
    {
        *(int*)((nint)self + 4) = *(int*)self;
    }

    internal static unsafe void ControlInfoVectorPushBack(std.ControlInfoVector* self, _stControlInfos** _Val)
    {
        ControlInfoVectorEmplaceBack(self, _Val);
    }

    internal static unsafe void ControlInfoVectorDestroy(std.ControlInfoVector* self)
    {
        ControlInfoVectorFreeStorage(self);
    }

    internal static unsafe std.ControlInfoVector* ControlInfoVectorInit(std.ControlInfoVector* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Zeroes both words first, then stores the head node from StringIntMapBuyHeadNode in the first
    /// word.
    /// </summary>
    internal static unsafe std.UnusedTree* UnusedTreeInit(std.UnusedTree* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)StringIntMapBuyHeadNode((std.StringIntMapBase*)self);
        return self;
    }

    /// <summary>
    /// Returns the target of the GC handle stored in the first word. ControlCollectionHandleInit
    /// must have allocated the handle, and ControlCollectionHandleFree must not have freed it yet.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe System.Windows.Forms.Control.ControlCollection ControlCollectionHandleDeref(ControlCollectionHandle* self)
    {
        nint value = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)(IntPtr)value;
        return (System.Windows.Forms.Control.ControlCollection)gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe System.Windows.Forms.Control.ControlCollection ControlCollectionHandleValue(ControlCollectionHandle* self)
    {
        nint value = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)(IntPtr)value;
        return (System.Windows.Forms.Control.ControlCollection)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ControlCollectionHandle* ControlCollectionHandleAssign(ControlCollectionHandle* self, System.Windows.Forms.Control.ControlCollection t)
    {
        nint value = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)(IntPtr)value;
        gCHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the stored word, so the GCHandle is not freed twice here.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void ControlCollectionHandleFree(ControlCollectionHandle* self)
    {
        nint value = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)(IntPtr)value;
        gCHandle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Allocates a handle with no target. ControlCollectionHandleAssign sets the target later.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ControlCollectionHandle* ControlCollectionHandleInit(ControlCollectionHandle* self)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    internal static unsafe uint IClassVectorSize(std.IClassVector* self)
    {
        return (uint)(*(int*)((nint)self + 4) - *(int*)self >> 2);
    }

    internal static unsafe std.IClassVectorIterator* IClassVectorEnd(std.IClassVector* self, std.IClassVectorIterator* target)
    {
        *(int*)target = *(int*)((nint)self + 4);
        return target;
    }

    internal static unsafe std.IClassVectorIterator* IClassVectorBegin(std.IClassVector* self, std.IClassVectorIterator* target)
    {
        *(int*)target = *(int*)self;
        return target;
    }

    internal static unsafe void IClassVectorPushBack(std.IClassVector* self, IClass** _Val)
    {
        ControlInfoVectorEmplaceBack((std.ControlInfoVector*)self, (_stControlInfos**)_Val);
    }

    internal static unsafe void IClassVectorDestroy(std.IClassVector* self)
    {
        ControlInfoVectorFreeStorage((std.ControlInfoVector*)self);
    }

    internal static unsafe std.IClassVector* IClassVectorInit(std.IClassVector* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Same bounds check as ControlInfoVectorAt. An out-of-range position calls
    /// ThrowInvalidVectorSubscript before the element address is formed.
    /// </summary>
    internal static unsafe PageProps** PagePropsVectorAt(std.PagePropsVector* self, uint _Pos)
    {
        int first = *(int*)self;
        if ((uint)(*(int*)((nint)self + 4) - first >> 2) <= _Pos)
        {
            ThrowInvalidVectorSubscript();
        }
        return (PageProps**)((int)(_Pos * 4U) + first);
    }

    internal static unsafe OleSiteConcreteControl** OleSiteConcreteControlVectorAt(std.OleSiteConcreteControlVector* self, uint _Pos)
    {
        int first = *(int*)self;
        if ((uint)(*(int*)((nint)self + 4) - first >> 2) <= _Pos)
        {
            ThrowInvalidVectorSubscript();
        }
        return (OleSiteConcreteControl**)((int)(_Pos * 4U) + first);
    }

    internal static unsafe TabStripTabFlag** TabStripTabFlagVectorAt(std.TabStripTabFlagVector* self, uint _Pos)
    {
        int first = *(int*)self;
        if ((uint)(*(int*)((nint)self + 4) - first >> 2) <= _Pos)
        {
            ThrowInvalidVectorSubscript();
        }
        return (TabStripTabFlag**)((int)(_Pos * 4U) + first);
    }

    internal static unsafe ArrayString** ArrayStringVectorAt(std.ArrayStringVector* self, uint _Pos)
    {
        int first = *(int*)self;
        if ((uint)(*(int*)((nint)self + 4) - first >> 2) <= _Pos)
        {
            ThrowInvalidVectorSubscript();
        }
        return (ArrayString**)((int)(_Pos * 4U) + first);
    }

    internal static unsafe int* IntVectorAt(std.IntVector* self, uint _Pos)
    {
        int first = *(int*)self;
        if ((uint)(*(int*)((nint)self + 4) - first >> 2) <= _Pos)
        {
            ThrowInvalidVectorSubscript();
        }
        return (int*)((int)(_Pos * 4U) + first);
    }

    internal static unsafe uint Word32VectorSize(std.Word32Vector* self)
    {
        return (uint)(*(int*)((nint)self + 4) - *(int*)self >> 2);
    }

    internal static unsafe VBAFormCtrl** VBAFormCtrlVectorData(std.VBAFormCtrlVector* self)
    {
        return (VBAFormCtrl**)(*(int*)self);
    }

    internal static unsafe VBAFormCtrl** VBAFormCtrlVectorAt(std.VBAFormCtrlVector* self, uint _Pos)
    {
        int first = *(int*)self;
        if ((uint)(*(int*)((nint)self + 4) - first >> 2) <= _Pos)
        {
            ThrowInvalidVectorSubscript();
        }
        return (VBAFormCtrl**)((int)(_Pos * 4U) + first);
    }

    internal static unsafe uint VBAFormCtrlVectorSize(std.VBAFormCtrlVector* self)
    {
        return (uint)(*(int*)((nint)self + 4) - *(int*)self >> 2);
    }

    internal static unsafe std.StringStringPair* StringStringPairMove(std.StringStringPair* _Val)
    {
        return _Val;
    }

    internal static unsafe std.IntStringPair* IntStringPairMove(std.IntStringPair* _Val)
    {
        return _Val;
    }

    internal static unsafe void IClassVectorConstIteratorCheckCompat(std.IClassVectorConstIterator* self, std.IClassVectorConstIterator* _Right)
    {
    }

    internal static unsafe IClass** IClassVectorConstIteratorDeref(std.IClassVectorConstIterator* self)
    {
        return (IClass**)(*(int*)self);
    }

    internal static unsafe std.IClassVectorConstIterator* IClassVectorConstIteratorInit(std.IClassVectorConstIterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Advances by one pointer-sized element, which is 4 bytes.
    /// </summary>
    internal static unsafe std.IClassVectorIterator* IClassVectorIteratorNext(std.IClassVectorIterator* self)
    {
        *(int*)self += 4;
        return self;
    }

    internal static unsafe std.IClassVectorIterator* IClassVectorIteratorInit(std.IClassVectorIterator* self, IClass** _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    internal static unsafe IClass*** IClassVectorBaseLast(std.IClassVectorBase* self)
    {
        return (IClass***)((nint)self + 4);
    }

    internal static unsafe IClass*** IClassVectorBaseLastConst(std.IClassVectorBase* self)
    {
        return (IClass***)((nint)self + 4);
    }

    internal static unsafe IClass*** IClassVectorBaseFirst(std.IClassVectorBase* self)
    {
        return (IClass***)self;
    }

    internal static unsafe IClass*** IClassVectorBaseFirstConst(std.IClassVectorBase* self)
    {
        return (IClass***)self;
    }

    internal static unsafe std.IClassVectorData* IClassVectorBaseGetData(std.IClassVectorBase* self)
    {
        return (std.IClassVectorData*)self;
    }

    internal static unsafe std.IClassPointerAllocator* IClassVectorBaseGetAllocator(std.IClassVectorBase* self)
    {
        return (std.IClassPointerAllocator*)self;
    }

    internal static unsafe std.IClassVectorBase* IClassVectorBaseInit(std.IClassVectorBase* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IntStringMapConstIteratorEquals(std.IntStringMapConstIterator* self, std.IntStringMapConstIterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe std.IntStringMapConstIterator* IntStringMapConstIteratorNext(std.IntStringMapConstIterator* self)
    {
        TreeIteratorNext((std.TreeIteratorBase*)self);
        return self;
    }

    internal static unsafe std.IntStringPair* IntStringMapIteratorArrow(std.IntStringMapIterator* self)
    {
        return (std.IntStringPair*)(*(int*)self + 16);
    }

    internal static unsafe std.IntStringMapIterator* IntStringMapIteratorInit(std.IntStringMapIterator* self, std.IntStringMapNode* _Pnode, std.IntStringMapData* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.IntStringMapNode** IntStringMapDataLeftmost(std.IntStringMapData* self)
    {
        return (std.IntStringMapNode**)(*(int*)self);
    }

    internal static unsafe std.IntStringMapData* IntStringMapBaseGetData(std.IntStringMapBase* self)
    {
        return (std.IntStringMapData*)self;
    }

    internal static unsafe std.IntLessFunctor* IntStringMapBaseGetCompare(std.IntStringMapBase* self)
    {
        return (std.IntLessFunctor*)self;
    }

    internal static unsafe void IntStringMapBaseFreeHeadNode(std.IntStringMapBase* self)
    {
        StringIntMapDeleteNode((std.StringIntMapNodeAllocator*)self, (std.StringIntMapNode*)(*(int*)self));
    }

    internal static unsafe int* IntStringMapNodeKey(std.IntStringMap* self, std.IntStringMapNode* _Pnode)
    {
        return (int*)((nint)_Pnode + 16);
    }

    internal static unsafe std.IntStringMapIterator* IntStringMapLowerBound(std.IntStringMap* self, std.IntStringMapIterator* target, int* _Keyval)
    {
        *(int*)target = (int)IntStringMapLowerBoundNode(self, _Keyval);
        return target;
    }

    internal static unsafe std.IntStringMap* IntStringMapInit(std.IntStringMap* self, std.IntLessFunctor* _Parg)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)StringIntMapBuyHeadNode((std.StringIntMapBase*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringStringMapConstIteratorEquals(std.StringStringMapConstIterator* self, std.StringStringMapConstIterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe std.StringStringPair* StringStringMapIteratorArrow(std.StringStringMapIterator* self)
    {
        return (std.StringStringPair*)(*(int*)self + 16);
    }

    internal static unsafe std.StringStringMapIterator* StringStringMapIteratorInit(std.StringStringMapIterator* self, std.StringStringMapNode* _Pnode, std.StringStringMapData* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.StringStringMapData* StringStringMapBaseGetData(std.StringStringMapBase* self)
    {
        return (std.StringStringMapData*)self;
    }

    internal static unsafe std.WStringLessFunctor* StringStringMapBaseGetCompare(std.StringStringMapBase* self)
    {
        return (std.WStringLessFunctor*)self;
    }

    internal static unsafe void StringStringMapBaseFreeHeadNode(std.StringStringMapBase* self)
    {
        StringIntMapDeleteNode((std.StringIntMapNodeAllocator*)self, (std.StringIntMapNode*)(*(int*)self));
    }

    internal static unsafe std.wstring* StringStringMapNodeKey(std.StringStringMap* self, std.StringStringMapNode* _Pnode)
    {
        return (std.wstring*)((nint)_Pnode + 16);
    }

    internal static unsafe std.StringStringMapIterator* StringStringMapLowerBound(std.StringStringMap* self, std.StringStringMapIterator* target, std.wstring* _Keyval)
    {
        *(int*)target = (int)StringIntMapLowerBoundNode((std.StringIntMap*)self, _Keyval);
        return target;
    }

    internal static unsafe std.StringStringMap* StringStringMapInit(std.StringStringMap* self, std.WStringLessFunctor* _Parg)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)StringIntMapBuyHeadNode((std.StringIntMapBase*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ControlInfoVectorConstIteratorEquals(std.ControlInfoVectorConstIterator* self, std.ControlInfoVectorConstIterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe _stControlInfos** ControlInfoVectorConstIteratorDeref(std.ControlInfoVectorConstIterator* self)
    {
        return (_stControlInfos**)(*(int*)self);
    }

    internal static unsafe std.ControlInfoVectorConstIterator* ControlInfoVectorConstIteratorInit(std.ControlInfoVectorConstIterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Moves by _Off elements. A negative value moves backwards.
    /// </summary>
    internal static unsafe std.ControlInfoVectorIterator* ControlInfoVectorIteratorAdvance(std.ControlInfoVectorIterator* self, int _Off)
    {
        *(int*)self += _Off * 4;
        return self;
    }

    internal static unsafe std.ControlInfoVectorIterator* ControlInfoVectorIteratorNext(std.ControlInfoVectorIterator* self)
    {
        *(int*)self += 4;
        return self;
    }

    internal static unsafe std.ControlInfoVectorIterator* ControlInfoVectorIteratorInit(std.ControlInfoVectorIterator* self, _stControlInfos** _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    internal static unsafe _stControlInfos*** ControlInfoVectorBaseLast(std.ControlInfoVectorBase* self)
    {
        return (_stControlInfos***)((nint)self + 4);
    }

    internal static unsafe _stControlInfos*** ControlInfoVectorBaseLastConst(std.ControlInfoVectorBase* self)
    {
        return (_stControlInfos***)((nint)self + 4);
    }

    internal static unsafe _stControlInfos*** ControlInfoVectorBaseFirst(std.ControlInfoVectorBase* self)
    {
        return (_stControlInfos***)self;
    }

    internal static unsafe _stControlInfos*** ControlInfoVectorBaseFirstConst(std.ControlInfoVectorBase* self)
    {
        return (_stControlInfos***)self;
    }

    internal static unsafe std.ControlInfoVectorData* ControlInfoVectorBaseGetData(std.ControlInfoVectorBase* self)
    {
        return (std.ControlInfoVectorData*)self;
    }

    internal static unsafe std.ControlInfoPointerAllocator* ControlInfoVectorBaseGetAllocator(std.ControlInfoVectorBase* self)
    {
        return (std.ControlInfoPointerAllocator*)self;
    }

    internal static unsafe void ControlInfoVectorBaseDestroy(std.ControlInfoVectorBase* self)
    {
    }

    internal static unsafe std.ControlInfoVectorBase* ControlInfoVectorBaseInit(std.ControlInfoVectorBase* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe void ControlInfoVectorDestroyRange(std.ControlInfoVector* self, _stControlInfos** first, _stControlInfos** last)
    {
    }

    internal static unsafe void ControlInfoVectorOrphanRange(std.ControlInfoVector* self, _stControlInfos** _First, _stControlInfos** _Last)
    {
    }

    /// <summary>
    /// True while end has not reached the end of capacity, which means one more element fits
    /// without growing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ControlInfoVectorHasRoom(std.ControlInfoVector* self)
    {
        return *(int*)((nint)self + 8) != *(int*)((nint)self + 4);
    }

    internal static unsafe std.StringIntPair* StringIntMapIteratorDeref(std.StringIntMapIterator* self)
    {
        return (std.StringIntPair*)(*(int*)self + 16);
    }

    internal static unsafe std.StringIntMapNode** StringIntMapDataRightmost(std.StringIntMapData* self)
    {
        return (std.StringIntMapNode**)(*(int*)self + 8);
    }

    internal static unsafe std.StringIntMapNode** StringIntMapDataLeftmost(std.StringIntMapData* self)
    {
        return (std.StringIntMapNode**)(*(int*)self);
    }

    internal static unsafe std.StringIntMapNode** StringIntMapDataRoot(std.StringIntMapData* self)
    {
        return (std.StringIntMapNode**)(*(int*)self + 4);
    }

    internal static unsafe std.StringIntMapData* StringIntMapBaseGetData(std.StringIntMapBase* self)
    {
        return (std.StringIntMapData*)self;
    }

    internal static unsafe void StringIntMapBaseFreeHeadNode(std.StringIntMapBase* self)
    {
        StringIntMapDeleteNode((std.StringIntMapNodeAllocator*)self, (std.StringIntMapNode*)(*(int*)self));
    }

    internal static unsafe std.StringIntMap* StringIntMapInit(std.StringIntMap* self, std.WStringLessFunctor* _Parg)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)StringIntMapBuyHeadNode((std.StringIntMapBase*)self);
        return self;
    }

    /// <summary>
    /// Orders keys by WStringCompare. Only a negative result counts as less than.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WStringLessFunctorInvoke(std.WStringLessFunctor* self, std.wstring* _Left, std.wstring* _Right)
    {
        return WStringCompare(_Left, _Right) < 0;
    }

    internal static unsafe void IClassVectorDestroyRange(std.IClassVector* self, IClass** first, IClass** last)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IClassVectorHasRoom(std.IClassVector* self)
    {
        return *(int*)((nint)self + 8) != *(int*)((nint)self + 4);
    }

    internal static unsafe PageProps*** PagePropsVectorBaseFirst(std.PagePropsVectorBase* self)
    {
        return (PageProps***)self;
    }
}
