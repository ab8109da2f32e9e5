// Stand-in for the TalretecVBA macro engine's native types that FensaFen names (see README.md).
// Only the layouts FensaFen reads are given: 32-bit slots, as the engine's 32-bit build had them.
using System.Runtime.InteropServices;

namespace TalretecVBA
{
    /// <summary>The engine's VARIANT: vt at +0, value from +8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct tagTVariant
    {
        public ushort vt;
    }

    public struct IClass { }

    public struct ITypeLib { }

    /// <summary>The engine's string, laid out as std::wstring.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    public struct TString
    {
        public enum CaseSensitivity
        {
            CaseInsensitive,
            CaseSensitive
        }
    }
}

namespace TalretecVBA.VariantUtil
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct CVariant { }
}

namespace TalretecVBA.VariantUtil.Internal
{
    /// <summary>Holds one string pointer in its first 32-bit word.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct StrHolder { }
}

namespace TalretecVBA.Storage.Forms
{
    public struct VBAFormCtrl { }

    public struct OleSiteConcreteControl { }

    public struct PageProps { }

    /// <summary>Bit 0 visible, bit 1 enabled.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct TabStripTabFlag { }

    public struct ArrayString { }

    /// <summary>A count word whose low 31 bits are the length, then a std::wstring at +8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    public struct fmString { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct CountOfSizeWithCompressionFlag { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct FormScrollBarFlags { }

    public enum fmScrollBars
    {
        fmScrollBarsNone = 0,
        fmScrollBarsHorizontal = 1,
        fmScrollBarsVertical = 2,
        fmScrollBarsBoth = 3
    }

    public enum clsIDCacheIndex
    {
        clsIDAccess_Checkbox,
        clsIDAccess_OptionButton,
        clsIDAccess_ToggleButton
    }
}
