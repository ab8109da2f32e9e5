// Plain declarations of the native types the C++/CLI module names (32-bit layouts, see
// ../shared/NOTES.md). Sized where the code reads the layout, empty where it is only pointed at.
using System.Runtime.InteropServices;

namespace FensaFen;

internal static class std
{
    /// <summary>std::wstring: characters inline while capacity &lt; 8, else a pointer in the first
    /// word; size at +16, capacity at +20.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct kd { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct aei { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct aej { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aek { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ael { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aem { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aen { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aeo { }

    internal struct aer { }

    internal struct aet { }

    internal struct aev { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct aew { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aex { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aey { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aez { }

    /// <summary>Tree: head node at +0, size at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct afa { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct afb { }

    /// <summary>Tree: head node at +0, size at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct afc { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afe { }

    /// <summary>Tree: head node at +0, size at +4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct aff { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afh { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afi { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afj { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afk { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afl { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afm { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afn { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afq { }

    internal struct afr { }

    internal struct afs { }

    internal struct aft { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct afu { }

    internal struct afv { }

    internal struct afw { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct afx { }

    internal struct afy { }

    internal struct afz { }

    /// <summary>Vector: first, last, end.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct aga { }

    internal struct agb { }

    internal struct agc { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct agd { }

    internal struct age { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct agf { }

    internal struct agg { }

    internal struct agh { }

    internal struct agi { }

    internal struct agq { }

    internal struct agr { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ags { }

    internal struct agt { }

    internal struct agu { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct agv { }

    internal struct agw { }

    internal struct agx { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct agy { }

    internal struct agz { }

    internal struct ahh { }

    internal struct ahi { }

    internal struct ahj { }

    internal struct ahr { }

    internal struct aia { }

    internal struct aib { }

    internal struct aif { }

    internal struct aig { }

    internal struct bi { }

    internal struct cb { }

    internal struct hu { }

    internal struct pb { }

    internal struct piecewise_construct_t { }

    internal struct qd { }

    internal struct random_access_iterator_tag { }

    internal struct rx { }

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

internal static class f
{
    /// <summary>Holds the GC handle of the load-failure message in its first word.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct LanguageSupport { }

    internal class ThisModule { }
}

/// <summary>4-byte slots, each holding a GCHandle (or, for aec, aed and aee, a pointer).</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct acz { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct aec { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct aed { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct aee { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct afd { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct afg { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct aij { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ail { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct aio { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct air { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ais { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ait { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct aiu { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct aiv { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct aix { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ajm { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct fn { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct kh { }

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
