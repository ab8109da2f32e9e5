// Plain declarations of the native types the C++/CLI module names (32-bit MSVC layouts). Sized
// where the code reads the layout, empty where it is only pointed at.
using System.Runtime.InteropServices;

namespace FensaFen;

internal static class std
{
    /// <summary>std::wstring: characters inline while capacity &lt; 8, else a pointer in the first
    /// word; size at +16, capacity at +20.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct wstring { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StringStringMapInitList { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IntStringMapInitList { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ControlInfoVectorIterator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ControlInfoVectorConstIterator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IntStringMapConstIterator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StringStringMapConstIterator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StringIntMapConstIterator { }

    internal struct StringStringPair { }

    internal struct IntStringPair { }

    internal struct UnusedTree { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct IClassVector { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IClassVectorConstIterator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IClassVectorIterator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IntStringMapIterator { }

    /// <summary>Tree: head node at +0, size at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IntStringMap { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StringStringMapIterator { }

    /// <summary>Tree: head node at +0, size at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StringStringMap { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct ControlInfoVector { }

    /// <summary>Tree: head node at +0, size at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StringIntMap { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct PagePropsVector { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct OleSiteConcreteControlVector { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct TabStripTabFlagVector { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct ArrayStringVector { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct IntVector { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct Word32Vector { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct VBAFormCtrlVector { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct IClassVectorBase { }

    internal struct IClassVectorData { }

    internal struct IClassPointerAllocator { }

    internal struct IntStringMapNode { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IntStringMapData { }

    internal struct IntStringMapBase { }

    internal struct StringStringMapNode { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StringStringMapData { }

    internal struct StringStringMapBase { }

    internal struct WStringLessFunctor { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct ControlInfoVectorBase { }

    internal struct ControlInfoVectorData { }

    internal struct ControlInfoPointerAllocator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StringIntMapIterator { }

    internal struct StringIntPair { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StringIntMapData { }

    internal struct StringIntMapNode { }

    internal struct StringIntMapBase { }

    internal struct PagePropsVectorBase { }

    internal struct IClassVectorAllocPair { }

    internal struct IntStringMapComparePair { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IntStringMapAllocPair { }

    internal struct TreeIteratorBase { }

    internal struct StringStringMapComparePair { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StringStringMapAllocPair { }

    internal struct ControlInfoVectorAllocPair { }

    internal struct StringIntMapComparePair { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StringIntMapAllocPair { }

    internal struct StringIntMapNodeAllocator { }

    internal struct IntStringMapNodeAllocator { }

    internal struct IntStringMapIteratorBase { }

    internal struct StringStringMapNodeAllocator { }

    internal struct StringStringMapIteratorBase { }

    internal struct WStringRefTuple { }

    internal struct WStringRvalueTuple { }

    internal struct WStringRefTupleValue { }

    internal struct WStringRvalueTupleValue { }

    internal struct true_type { }

    internal struct false_type { }

    internal struct EmptyTuple { }

    internal struct WStringIterator { }

    internal struct piecewise_construct_t { }

    internal struct WStringData { }

    internal struct random_access_iterator_tag { }

    internal struct IntLessFunctor { }

    internal struct _Container_base0 { }

    internal struct _Exact_args_t { }

    internal struct _Really_trivial_ptr_iterator_tag { }

    internal struct _Trivially_copyable_ptr_iterator_tag { }

    internal struct _Zero_then_variadic_args_t { }
}

internal static class d
{
    internal struct ai { }

    internal struct ak { }

    internal struct am { }

    internal struct ap { }

    internal struct cj { }

    internal struct cq { }

    internal struct cv { }

    internal struct cw { }

    internal struct cx { }

    internal struct cy { }

    internal struct de { }

    internal struct dh { }

    internal struct di { }
}

internal static class CrtImplementationDetails
{
    /// <summary>Holds the GC handle of the load-failure message in its first word.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct LanguageSupport { }

    internal class ThisModule { }
}

/// <summary>4-byte slots, each holding a GCHandle (or, for ITypeLibPointer,
/// WControlEventListenerPointer and IClassPointer, a pointer).</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ControlHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ITypeLibPointer { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct WControlEventListenerPointer { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IClassPointer { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct PageHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ControlCollectionHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DataObjectHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ApplicationContextHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FrameHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ImageHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct LabelHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ListBoxHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct MultiPageHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FontHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct OptionButtonHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StringHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FormHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct PointerIterator { }

public struct WControl { }

public struct WControls { }

public struct WControlExtenalEvent { }

public struct WForm { }

public struct WFrame { }

public struct WLabel { }

public struct WListBox { }

public struct WMultiPage { }

public struct WOptionButton { }

public struct WPage { }

public struct WReturnValue { }

public struct WDataObject { }

internal struct CTalretecVBAFormsReturnEffect { }

internal struct CTalretecVBAFormsReturnBoolean { }

internal struct CTalretecVBAFormsReturnInteger { }

internal struct CTalretecVBAFormsReturnSingle { }

internal struct CTalretecVBAFormsReturnString { }

internal struct CTalretecVBAFormsIReturnEffect { }

internal struct CTalretecVBAFormsIReturnBoolean { }

internal struct CTalretecVBAFormsIReturnInteger { }

internal struct CTalretecVBAFormsIReturnSingle { }

internal struct CTalretecVBAFormsIReturnString { }

internal struct CTalretecVBAFormsImage { }

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct TControlData { }

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct _stControlInfos { }

/// <summary>SAFEARRAY: cDims +0, fFeatures +2, cbElements +4, cLocks +8, pvData +12, bounds from
/// +16 (cElements, lLbound).</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct tagSAFEARRAY { }
