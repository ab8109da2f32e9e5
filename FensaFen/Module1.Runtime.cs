using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using TalretecVBA;
using TalretecVBA.Storage.Forms;
using TalretecVBA.VariantUtil;

namespace FensaFen;

/// <summary>
/// The module's members that the C++ runtime, the C++ library and the engine supplied: the
/// runtime's start-up and exit lists, the std helpers on the 32-bit layouts, the engine calls
/// (forwarded to the engine) and the shared control handlers.
/// </summary>
internal partial class Module1
{
    internal static int InitializedCount;
    internal static unsafe void* LockObjectHandle;
    internal static int LockReferenceCount;
    internal static unsafe void** __onexitbegin_m;
    internal static unsafe void** __onexitend_m;
    internal static uint __exit_list_size;
    internal static unsafe void** __onexitbegin_app_domain;
    internal static unsafe void** __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// The module's start-up, as the C++ module's initializer runs it: language support on a
    /// block that lives for the call.
    /// </summary>
    [ModuleInitializer]
    internal static unsafe void ModuleInitializer()
    {
        CrtImplementationDetails.LanguageSupport languageSupport;
        AllocateHandle((StringHandle*)&languageSupport);
        InitializeLanguageSupport(&languageSupport);
        DestroyLanguageSupport(&languageSupport);
    }

    /// <summary>
    /// Starts language support: the module's and the application domain's exit lists.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void InitializeExitLists(CrtImplementationDetails.LanguageSupport* a)
    {
        _initatexit_m();
        _initatexit_app_domain();
    }

    [SecurityCritical]
    internal static unsafe void CleanupLanguageSupport(CrtImplementationDetails.LanguageSupport* a, Exception problem)
    {
        Interlocked.Decrement(ref InitializedCount);
    }

    internal static void ThrowModuleLoadException(string message, Exception problem)
    {
        throw new InvalidOperationException(message, problem);
    }

    [SecurityCritical]
    internal static unsafe void SetLockObject(object value)
    {
        LockObjectHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    [SecurityCritical]
    internal static object GetLockObject()
    {
        ValueType handle = GetLockHandle();
        return handle == null ? null : ((GCHandle)handle).Target;
    }

    [SecurityCritical]
    internal static unsafe void DestroyLockObject()
    {
        ((GCHandle)GetLockHandle()).Free();
        LockObjectHandle = null;
    }

    internal static unsafe void* memmove(void* _Dst, void* _Src, uint _Size)
    {
        Buffer.MemoryCopy(_Src, _Dst, _Size, _Size);
        return _Dst;
    }

    internal static unsafe void* @new(uint _Size) => Heap.Alloc(_Size);

    internal static unsafe void delete(void* _Ptr, uint _Size) => Heap.Free(_Ptr);

    /// <summary>
    /// Constructs count elements of size bytes; if one throws, the ones already made are
    /// destroyed in reverse order before the exception goes on.
    /// </summary>
    internal static unsafe void __ehvec_ctor(void* ptr, uint size, uint count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
    {
        uint made = 0;
        try
        {
            for (; made < count; made++)
            {
                constructor((byte*)ptr + made * size);
            }
        }
        catch
        {
            __ehvec_dtor(ptr, size, made, destructor);
            throw;
        }
    }

    internal static unsafe void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
    {
        while (count > 0)
        {
            destructor((byte*)ptr + --count * size);
        }
    }

    internal static void ThrowInvalidVectorSubscript() => throw new ArgumentOutOfRangeException("_Pos", "invalid vector subscript");

    internal static void ThrowInvalidStringPosition() => throw new ArgumentOutOfRangeException("_Off", "invalid string position");

    /// <summary>
    /// The characters of a std::wstring: inline while the capacity is below 8, else on the heap.
    /// </summary>
    internal static unsafe ushort* _Myptr(std.wstring* self)
    {
        return 8U > (uint)(*(int*)((nint)self + 20)) ? (ushort*)self : (ushort*)(*(int*)self);
    }

    /// <summary>
    /// The std::wstring destructor: frees a heap buffer and leaves the string empty.
    /// </summary>
    internal static unsafe void _Tidy(std.wstring* self)
    {
        if (8U <= (uint)(*(int*)((nint)self + 20)))
        {
            delete((void*)(*(int*)self), 0);
        }
        WStringSetEmpty(self);
    }

    internal static unsafe void WStringConstruct(std.wstring* self) => WStringSetEmpty(self);

    /// <summary>
    /// Constructs the string from a zero-terminated buffer: inline up to 7 characters, else in a
    /// buffer of exactly its length.
    /// </summary>
    internal static unsafe void WStringConstruct(std.wstring* self, ushort* _Ptr)
    {
        uint size = WCharLength(_Ptr);
        WStringSetEmpty(self);
        if (size > 7U)
        {
            *(int*)self = (int)@new(size * 2 + 2);
            *(int*)((nint)self + 20) = (int)size;
        }
        WCharCopy(_Myptr(self), _Ptr, size + 1);
        *(int*)((nint)self + 16) = (int)size;
    }

    /// <summary>
    /// std::wstring compare: the common length by character, then the shorter string first.
    /// </summary>
    internal static unsafe int WStringCompare(std.wstring* _Left, std.wstring* _Right)
    {
        uint leftSize = WStringSize(_Left);
        uint rightSize = WStringSize(_Right);
        int result = WCharCompare(_Myptr(_Left), _Myptr(_Right), leftSize < rightSize ? leftSize : rightSize);
        if (result != 0)
        {
            return result;
        }
        return leftSize < rightSize ? -1 : (leftSize > rightSize ? 1 : 0);
    }

    /// <summary>
    /// Copy-constructs a pair of two strings.
    /// </summary>
    internal static unsafe void StringStringPairCopy(std.StringStringPair* _Ptr, std.StringStringPair* _Val)
    {
        WStringConstruct((std.wstring*)_Ptr, _Myptr((std.wstring*)_Val));
        WStringConstruct((std.wstring*)((nint)_Ptr + 24), _Myptr((std.wstring*)((nint)_Val + 24)));
    }

    /// <summary>
    /// push_back on a vector of 4-byte elements; a full vector doubles its capacity.
    /// </summary>
    internal static unsafe void ControlInfoVectorEmplaceBack(std.ControlInfoVector* self, _stControlInfos** _Val)
    {
        int value = *(int*)_Val;
        if (!ControlInfoVectorHasRoom(self))
        {
            uint count = ControlInfoVectorSize(self);
            uint capacity = count == 0U ? 1U : count * 2U;
            int data = (int)@new(capacity * 4U);
            memmove((void*)data, (void*)(*(int*)self), count * 4U);
            delete((void*)(*(int*)self), 0);
            *(int*)self = data;
            *(int*)((nint)self + 4) = data + (int)(count * 4U);
            *(int*)((nint)self + 8) = data + (int)(capacity * 4U);
        }
        *(int*)(*(int*)((nint)self + 4)) = value;
        *(int*)((nint)self + 4) += 4;
    }

    /// <summary>
    /// Frees the vector's storage and leaves it empty.
    /// </summary>
    internal static unsafe void ControlInfoVectorFreeStorage(std.ControlInfoVector* self)
    {
        delete((void*)(*(int*)self), 0);
        ControlInfoVectorInit(self);
    }

    /// <summary>
    /// Erases every node of the tree and leaves the head linked to itself with size 0.
    /// </summary>
    internal static unsafe void StringIntMapClear(std.StringIntMap* self)
    {
        int head = *(int*)self;
        _Erase(*(int*)(head + 4));
        *(int*)head = head;
        *(int*)(head + 4) = head;
        *(int*)(head + 8) = head;
        *(int*)((nint)self + 4) = 0;
    }

    internal static unsafe void _Erase(int node)
    {
        while (*(sbyte*)(node + 13) == 0)
        {
            _Erase(*(int*)(node + 8));
            int left = *(int*)node;
            _Tidy((std.wstring*)(node + 16));
            StringIntMapDeleteNode(null, (std.StringIntMapNode*)node);
            node = left;
        }
    }

    /// <summary>
    /// Allocates a tree's head node: left, parent and right point to itself, black, nil.
    /// </summary>
    internal static unsafe std.StringIntMapNode* StringIntMapBuyHeadNode(std.StringIntMapBase* self)
    {
        int* node = (int*)@new(16);
        node[0] = (int)node;
        node[1] = (int)node;
        node[2] = (int)node;
        *(short*)(node + 3) = 257;
        return (std.StringIntMapNode*)node;
    }

    internal static unsafe void StringIntMapDeleteNode(std.StringIntMapNodeAllocator* _Al, std.StringIntMapNode* _Pnode) => delete(_Pnode, 0);

    /// <summary>
    /// Steps a tree iterator to the next node in key order; the head (end) stays where it is.
    /// </summary>
    internal static unsafe void TreeIteratorNext(std.TreeIteratorBase* self)
    {
        int node = *(int*)self;
        if (*(sbyte*)(node + 13) != 0)
        {
            return;
        }
        if (*(sbyte*)(*(int*)(node + 8) + 13) == 0)
        {
            node = *(int*)(node + 8);
            while (*(sbyte*)(*(int*)node + 13) == 0)
            {
                node = *(int*)node;
            }
        }
        else
        {
            int parent;
            while (*(sbyte*)((parent = *(int*)(node + 4)) + 13) == 0 && node == *(int*)(parent + 8))
            {
                node = parent;
            }
            node = parent;
        }
        *(int*)self = node;
    }

    /// <summary>
    /// Lower bound on a tree with int keys, as StringIntMapLowerBoundNode is for string keys.
    /// </summary>
    internal static unsafe std.IntStringMapNode* IntStringMapLowerBoundNode(std.IntStringMap* self, int* _Keyval)
    {
        int result = *(int*)self;
        int node = *(int*)(result + 4);
        while (*(sbyte*)(node + 13) == 0)
        {
            if (IntLess(null, (int*)(node + 16), _Keyval))
            {
                node = *(int*)(node + 8);
            }
            else
            {
                result = node;
                node = *(int*)node;
            }
        }
        return (std.IntStringMapNode*)result;
    }

    /// <summary>
    /// A new node of size bytes with its links at the tree's head, red and not nil.
    /// </summary>
    internal static unsafe byte* _Buynode(void* tree, uint size)
    {
        int* node = (int*)@new(size);
        node[0] = node[1] = node[2] = *(int*)tree;
        return (byte*)node;
    }

    internal static unsafe std.IntStringMapNode* IntStringMapBuyNode(std.IntStringMapBase* self, std.IntStringPair* _Val)
    {
        byte* node = _Buynode(self, 44);
        *(int*)(node + 16) = *(int*)_Val;
        WStringConstruct((std.wstring*)(node + 20), _Myptr((std.wstring*)((nint)_Val + 4)));
        return (std.IntStringMapNode*)node;
    }

    internal static unsafe std.StringStringMapNode* StringStringMapBuyNode(std.StringStringMapBase* self, std.StringStringPair* _Val)
    {
        byte* node = _Buynode(self, 64);
        StringStringPairCopy((std.StringStringPair*)(node + 16), _Val);
        return (std.StringStringMapNode*)node;
    }

    /// <summary>
    /// A node whose key is copied from the tuple's string and whose value starts at zero.
    /// </summary>
    internal static unsafe std.StringIntMapNode* StringIntMapBuyNodeCopyKey(std.StringIntMapBase* self, std.piecewise_construct_t* _Piecewise, std.WStringRefTuple* _Key_tuple, std.EmptyTuple* _Val_tuple)
    {
        byte* node = _Buynode(self, 44);
        WStringConstruct((std.wstring*)(node + 16), _Myptr(WStringRefTupleGet(_Key_tuple)));
        return (std.StringIntMapNode*)node;
    }

    /// <summary>
    /// As StringIntMapBuyNodeCopyKey, but the key is moved from the tuple's string, which is left
    /// empty.
    /// </summary>
    internal static unsafe std.StringIntMapNode* StringIntMapBuyNodeMoveKey(std.StringIntMapBase* self, std.piecewise_construct_t* _Piecewise, std.WStringRvalueTuple* _Key_tuple, std.EmptyTuple* _Val_tuple)
    {
        byte* node = _Buynode(self, 44);
        std.wstring* key = WStringRvalueTupleGet(_Key_tuple);
        *(std.wstring*)(node + 16) = *key;
        WStringSetEmpty(key);
        return (std.StringIntMapNode*)node;
    }

    internal static unsafe std.IntStringMapIterator* IntStringMapInsertNode(std.IntStringMap* self, std.IntStringMapIterator* ret, std.IntStringMapConstIterator _Where, std.IntStringPair* _Val, std.IntStringMapNode* _Newnode)
    {
        *(int*)ret = _Insert(self, (int)_Newnode, &_IntKeyLess);
        if (*(int*)ret != (int)_Newnode)
        {
            _Tidy((std.wstring*)((nint)_Newnode + 20));
            StringIntMapDeleteNode(null, (std.StringIntMapNode*)_Newnode);
        }
        return ret;
    }

    internal static unsafe std.StringStringMapIterator* StringStringMapInsertNode(std.StringStringMap* self, std.StringStringMapIterator* ret, std.StringStringMapConstIterator _Where, std.StringStringPair* _Val, std.StringStringMapNode* _Newnode)
    {
        *(int*)ret = _Insert(self, (int)_Newnode, &_StringKeyLess);
        if (*(int*)ret != (int)_Newnode)
        {
            _Tidy((std.wstring*)((nint)_Newnode + 16));
            _Tidy((std.wstring*)((nint)_Newnode + 40));
            StringIntMapDeleteNode(null, (std.StringIntMapNode*)_Newnode);
        }
        return ret;
    }

    internal static unsafe std.StringIntMapIterator* StringIntMapInsertNode(std.StringIntMap* self, std.StringIntMapIterator* ret, std.StringIntMapConstIterator _Where, std.StringIntPair* _Val, std.StringIntMapNode* _Newnode)
    {
        *(int*)ret = _Insert(self, (int)_Newnode, &_StringKeyLess);
        if (*(int*)ret != (int)_Newnode)
        {
            _Tidy((std.wstring*)((nint)_Newnode + 16));
            StringIntMapDeleteNode(null, _Newnode);
        }
        return ret;
    }

    internal static unsafe bool _IntKeyLess(int left, int right) => IntLess(null, (int*)(left + 16), (int*)(right + 16));

    internal static unsafe bool _StringKeyLess(int left, int right) => WStringCompare((std.wstring*)(left + 16), (std.wstring*)(right + 16)) < 0;

    /// <summary>
    /// Links node into the red-black tree unless a node with an equal key is there, and returns
    /// the node that holds the key. Node: left +0, parent +4, right +8, colour +12 (red 0,
    /// black 1), isnil +13.
    /// </summary>
    internal static unsafe int _Insert(void* tree, int node, delegate*<int, int, bool> less)
    {
        int head = *(int*)tree;
        int bound = head;
        for (int x = *(int*)(head + 4); *(sbyte*)(x + 13) == 0; x = *(int*)(x + (less(x, node) ? 8 : 0)))
        {
            if (!less(x, node))
            {
                bound = x;
            }
        }
        if (bound != head && !less(node, bound))
        {
            return bound;
        }
        int parent = head;
        bool addLeft = true;
        for (int x = *(int*)(head + 4); *(sbyte*)(x + 13) == 0; x = *(int*)(x + (addLeft ? 0 : 8)))
        {
            parent = x;
            addLeft = less(node, x);
        }
        *(int*)node = head;
        *(int*)(node + 4) = parent;
        *(int*)(node + 8) = head;
        *(short*)(node + 12) = 0;
        if (parent == head)
        {
            *(int*)head = *(int*)(head + 4) = *(int*)(head + 8) = node;
        }
        else
        {
            *(int*)(parent + (addLeft ? 0 : 8)) = node;
            if (*(int*)(head + (addLeft ? 0 : 8)) == parent)
            {
                *(int*)(head + (addLeft ? 0 : 8)) = node;
            }
        }
        *(int*)((nint)tree + 4) += 1;
        for (int x = node; *(byte*)(*(int*)(x + 4) + 12) == 0;)
        {
            int p = *(int*)(x + 4);
            int g = *(int*)(p + 4);
            int side = p == *(int*)g ? 0 : 8;
            int uncle = *(int*)(g + 8 - side);
            if (*(byte*)(uncle + 12) == 0)
            {
                *(byte*)(p + 12) = 1;
                *(byte*)(uncle + 12) = 1;
                *(byte*)(g + 12) = 0;
                x = g;
                continue;
            }
            if (x == *(int*)(p + 8 - side))
            {
                x = p;
                _Rotate(head, x, side);
                p = *(int*)(x + 4);
            }
            *(byte*)(p + 12) = 1;
            *(byte*)(g + 12) = 0;
            _Rotate(head, g, 8 - side);
        }
        *(byte*)(*(int*)(head + 4) + 12) = 1;
        return node;
    }

    /// <summary>
    /// Rotates x down towards the child at offset side (0 left, 8 right).
    /// </summary>
    internal static unsafe void _Rotate(int head, int x, int side)
    {
        int y = *(int*)(x + 8 - side);
        *(int*)(x + 8 - side) = *(int*)(y + side);
        if (*(sbyte*)(*(int*)(y + side) + 13) == 0)
        {
            *(int*)(*(int*)(y + side) + 4) = x;
        }
        int parent = *(int*)(x + 4);
        *(int*)(y + 4) = parent;
        if (x == *(int*)(head + 4))
        {
            *(int*)(head + 4) = y;
        }
        else
        {
            *(int*)(parent + (x == *(int*)parent ? 0 : 8)) = y;
        }
        *(int*)(y + side) = x;
        *(int*)(x + 4) = y;
    }

    /// <summary>
    /// _stControlInfos owns nothing, so its destructor has nothing to release.
    /// </summary>
    internal static unsafe void ControlInfosDestructor(_stControlInfos* self)
    {
    }

    internal static unsafe uint SafeArrayElementCount(tagSAFEARRAY* psa) => SafeArray.Count(psa);

    internal static unsafe int SafeArrayDestroy(tagSAFEARRAY* psa) => SafeArray.Destroy(psa);

    internal static unsafe int SafeArrayDestroyData(tagSAFEARRAY* psa) => SafeArray.DestroyData(psa);

    internal static unsafe int VariantClear(tagTVariant* pvarg) => Variant.Clear(pvarg);

    internal static unsafe int VariantCopy(tagTVariant* pvargDest, tagTVariant* pvargSrc) => Variant.Copy(pvargDest, pvargSrc);

    internal static unsafe int VariantToInt(tagTVariant* pvarg, int* result) => Variant.ToInt(pvarg, result);

    internal static unsafe uint ReleaseObject(ITalretecVBAUnknown* p) => ITalretecVBAUnknown.Release(p);

    internal static unsafe ushort* BStrCopy(ushort* psz) => BStr.Copy(psz);

    internal static unsafe void BStrFree(ushort* bstr) => BStr.Free(bstr);

    internal static unsafe int FmStringLength(CountOfSizeWithCompressionFlag* count) => Strings.Length(count);

    internal static unsafe int TStringFind(TString* self, ushort* s, uint n, uint from, TString.CaseSensitivity cs) => Strings.Find(self, s, n, from, cs);

    internal static unsafe int TStringToInt(TString* self, int @base, bool* ok) => Strings.ToInt(self, @base, ok);

    internal static unsafe void* EncodePointer(void* ptr) => Win32.EncodePointer(ptr);

    internal static unsafe void* DecodePointer(void* ptr) => Win32.DecodePointer(ptr);

    internal static int RedrawWindow(int hWnd, int lprcUpdate, int hrgnUpdate, uint flags) => Win32.RedrawWindow(hWnd, lprcUpdate, hrgnUpdate, flags);

    /// <summary>
    /// Writes the int as VT_I4 into the caller's result.
    /// </summary>
    internal static unsafe int ReturnInt(int* value, tagTVariant* result)
    {
        CVariantAssign((CVariant*)result, *value);
        return 0;
    }

    /// <summary>
    /// Writes the object as VT_DISPATCH into the caller's result, with a reference of its own.
    /// </summary>
    internal static unsafe int ReturnDispatch(IClass** value, tagTVariant* result)
    {
        tagTVariant dispatch = default;
        dispatch.vt = 9;
        *(int*)((nint)(&dispatch) + 8) = *(int*)value;
        return VariantCopy(result, &dispatch);
    }

    internal static unsafe int ReturnVariant(CVariant* value, tagTVariant* result) => VariantCopy(result, (tagTVariant*)value);

    [SecuritySafeCritical]
    internal static unsafe System.Windows.Forms.Control ControlHandleDeref(ControlHandle* self)
    {
        nint value = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)(IntPtr)value;
        return (System.Windows.Forms.Control)gCHandle.Target;
    }

    internal static readonly HelpProvider _HelpProvider = new HelpProvider();

    /// <summary>
    /// The value a put handler is given: a by-reference VARIANT is followed, as FormSetScrollHeight
    /// does.
    /// </summary>
    internal static unsafe tagTVariant* _Argument(tagTVariant* @params)
    {
        return (@params->vt & 0x6FFF) == 0x400C ? (tagTVariant*)(*(int*)((nint)@params + 8)) : @params;
    }

    /// <summary>
    /// The string a put handler is given; it must be a string.
    /// </summary>
    internal static unsafe int _ArgumentText(tagTVariant* @params, ushort** text)
    {
        if (@params == null)
        {
            return -2147221499;
        }
        tagTVariant* value = _Argument(@params);
        if (value->vt != 8)
        {
            return Variant.DISP_E_TYPEMISMATCH;
        }
        *text = (ushort*)(*(int*)((nint)value + 8));
        return 0;
    }

    internal static unsafe int _PutText(WControl* self, tagTVariant* @params, Action<System.Windows.Forms.Control, string> put)
    {
        ushort* text;
        int hr = _ArgumentText(@params, &text);
        if (hr >= 0)
        {
            put(ControlHandleDeref((ControlHandle*)((nint)self + 84)), new string((char*)text));
        }
        return hr;
    }

    internal static unsafe int _PutInt(WControl* self, tagTVariant* @params, Action<System.Windows.Forms.Control, int> put)
    {
        if (@params == null)
        {
            return -2147221499;
        }
        int value;
        int hr = VariantToInt(_Argument(@params), &value);
        if (hr >= 0)
        {
            put(ControlHandleDeref((ControlHandle*)((nint)self + 84)), value);
        }
        return hr;
    }

    /// <summary>
    /// Writes a copy of the text as VT_BSTR into the caller's result.
    /// </summary>
    internal static unsafe int _Result(tagTVariant* result, string text)
    {
        VariantClear(result);
        fixed (char* chars = text ?? "")
        {
            *(int*)((nint)result + 8) = (int)BStrCopy((ushort*)chars);
        }
        result->vt = 8;
        return 0;
    }

    /// <summary>
    /// Points to pixels, or back, at the control's DPI (DpiY for vertical measures).
    /// </summary>
    internal static float _Scale(System.Windows.Forms.Control control, float value, bool vertical, bool toPixels)
    {
        using Graphics graphics = control.CreateGraphics();
        double dpi = vertical ? graphics.DpiY : graphics.DpiX;
        return (float)(toPixels ? value * dpi / 72.0 : value * 72.0 / dpi);
    }

    internal static unsafe int _PutSize(WControl* self, tagTVariant* @params, bool vertical, Action<System.Windows.Forms.Control, int> put)
    {
        return _PutInt(self, @params, (control, points) => put(control, (int)_Scale(control, points, vertical, true)));
    }

    internal static unsafe int _GetSize(WControl* self, tagTVariant* result, bool vertical, Func<System.Windows.Forms.Control, int> get)
    {
        System.Windows.Forms.Control control = ControlHandleDeref((ControlHandle*)((nint)self + 84));
        CVariantAssign((CVariant*)result, _Scale(control, get(control), vertical, false));
        return 0;
    }

    internal static unsafe int ControlSetCaption(WControl* self, tagTVariant* @params, tagTVariant* result) => _PutText(self, @params, (control, text) => control.Text = text);

    internal static unsafe int ControlGetCaption(WControl* self, tagTVariant* @params, tagTVariant* result) => _Result(result, ControlHandleDeref((ControlHandle*)((nint)self + 84)).Text);

    /// <summary>
    /// Keeps a copy of the tip text at +40 and gives it to the control's tooltip.
    /// </summary>
    internal static unsafe int ControlSetControlTipText(WControl* self, tagTVariant* @params, tagTVariant* result)
    {
        ushort* text;
        int hr = _ArgumentText(@params, &text);
        if (hr >= 0)
        {
            BStrFree((ushort*)(*(int*)((nint)self + 40)));
            *(int*)((nint)self + 40) = (int)BStrCopy(text);
            FormToolTip.SetToolTipText(ControlHandleDeref((ControlHandle*)((nint)self + 84)), new string((char*)text));
        }
        return hr;
    }

    internal static unsafe int ControlGetControlTipText(WControl* self, tagTVariant* @params, tagTVariant* result) => _Result(result, new string((char*)(*(int*)((nint)self + 40))));

    internal static unsafe int ControlSetEnabled(WControl* self, tagTVariant* @params, tagTVariant* result) => _PutInt(self, @params, (control, value) => control.Enabled = value != 0);

    internal static unsafe int ControlGetEnabled(WControl* self, tagTVariant* @params, tagTVariant* result)
    {
        CVariantAssign((CVariant*)result, ControlHandleDeref((ControlHandle*)((nint)self + 84)).Enabled);
        return 0;
    }

    internal static unsafe int ControlSetHeight(WControl* self, tagTVariant* @params, tagTVariant* result) => _PutSize(self, @params, true, (control, pixels) => control.Height = pixels);

    internal static unsafe int ControlGetHeight(WControl* self, tagTVariant* @params, tagTVariant* result) => _GetSize(self, result, true, control => control.Height);

    /// <summary>
    /// The help context id is the control's help topic id.
    /// </summary>
    internal static unsafe int ControlSetHelpContextID(WControl* self, tagTVariant* @params, tagTVariant* result)
    {
        return _PutInt(self, @params, (control, value) =>
        {
            _HelpProvider.SetHelpNavigator(control, HelpNavigator.TopicId);
            _HelpProvider.SetHelpKeyword(control, value.ToString());
        });
    }

    internal static unsafe int ControlGetHelpContextID(WControl* self, tagTVariant* @params, tagTVariant* result)
    {
        int.TryParse(_HelpProvider.GetHelpKeyword(ControlHandleDeref((ControlHandle*)((nint)self + 84))), out int value);
        return ReturnInt(&value, result);
    }

    internal static unsafe int ControlSetLeft(WControl* self, tagTVariant* @params, tagTVariant* result) => _PutSize(self, @params, false, (control, pixels) => control.Left = pixels);

    internal static unsafe int ControlGetLeft(WControl* self, tagTVariant* @params, tagTVariant* result) => _GetSize(self, result, false, control => control.Left);

    internal static unsafe int ControlSetTag(WControl* self, tagTVariant* @params, tagTVariant* result) => _PutText(self, @params, (control, text) => control.Tag = text);

    internal static unsafe int ControlGetTag(WControl* self, tagTVariant* @params, tagTVariant* result) => _Result(result, ControlHandleDeref((ControlHandle*)((nint)self + 84)).Tag as string);

    internal static unsafe int ControlSetTop(WControl* self, tagTVariant* @params, tagTVariant* result) => _PutSize(self, @params, true, (control, pixels) => control.Top = pixels);

    internal static unsafe int ControlGetTop(WControl* self, tagTVariant* @params, tagTVariant* result) => _GetSize(self, result, true, control => control.Top);

    internal static unsafe int ControlSetWidth(WControl* self, tagTVariant* @params, tagTVariant* result) => _PutSize(self, @params, false, (control, pixels) => control.Width = pixels);

    internal static unsafe int ControlGetWidth(WControl* self, tagTVariant* @params, tagTVariant* result) => _GetSize(self, result, false, control => control.Width);

    /// <summary>
    /// Raises the control's Change on the listener whose pointer is at +80, when there is one.
    /// </summary>
    internal static unsafe int ControlRaiseChange(WControl* self, tagTVariant* @params, tagTVariant* result)
    {
        WControlEventListener* listener = EventListenerPointerGet((WControlEventListenerPointer*)((nint)self + 80));
        if (listener != null)
        {
            WControlEventListener.RaiseEvent(listener, "Change");
        }
        return 0;
    }

    /// <summary>
    /// Raises the engine's item-text event (row, column, the text's VARIANT) on the listener whose
    /// pointer is at +0.
    /// </summary>
    internal static unsafe void ControlRaiseItemText(WControlExtenalEvent* self, int lRow, int lColumn, tagTVariant* pTextVal)
    {
        WControlEventListener.RaiseEvent(EventListenerPointerGet((WControlEventListenerPointer*)self), "ItemText", lRow, lColumn, (IntPtr)pTextVal);
    }
}
