// Stand-in for the TalretecVBA engine's VARIANT and string calls (see README.md): clear, copy,
// conversion to int, and length-prefixed strings on the engine's heap.
using System;
using System.Globalization;

namespace TalretecVBA
{
    public static unsafe class Variant
    {
        public const int DISP_E_TYPEMISMATCH = unchecked((int)0x80020005);
        public const int DISP_E_OVERFLOW = unchecked((int)0x8002000A);
        public const int DISP_E_BADVARTYPE = unchecked((int)0x80020008);

        public static int Clear(tagTVariant* v)
        {
            switch (v->vt)
            {
            case 8:
                BStr.Free((ushort*)*(int*)Value(v));
                break;
            case 9:
                ITalretecVBAUnknown.Release((ITalretecVBAUnknown*)*(int*)Value(v));
                break;
            }
            *(long*)v = 0;
            *(long*)Value(v) = 0;
            return 0;
        }

        /// <summary>Clears dst, then copies src into it; a string is copied, an object is AddRef'd.
        /// A by-reference value is copied as the reference it is.</summary>
        public static int Copy(tagTVariant* dst, tagTVariant* src)
        {
            ushort vt = src->vt;
            if ((vt & 0x4000) == 0 && vt > 11 && vt != 19)
                return DISP_E_BADVARTYPE;
            Clear(dst);
            *(long*)dst = *(long*)src;
            *(long*)Value(dst) = *(long*)Value(src);
            if (vt == 8)
                *(int*)Value(dst) = (int)BStr.Copy((ushort*)*(int*)Value(src));
            else if (vt == 9)
                ITalretecVBAUnknown.AddRef((ITalretecVBAUnknown*)*(int*)Value(src));
            return 0;
        }

        /// <summary>Converts to a 32-bit integer, rounding half to even as the engine does.</summary>
        public static int ToInt(tagTVariant* v, int* result)
        {
            ushort vt = v->vt;
            byte* value = Value(v);
            if ((vt & 0x6000) == 0x4000)
            {
                vt &= 0xFFF;
                value = (byte*)*(int*)value;
                if (vt == 12)
                    return ToInt((tagTVariant*)value, result);
            }
            double d;
            switch (vt)
            {
            case 2: d = *(short*)value; break;
            case 3: d = *(int*)value; break;
            case 19: d = *(uint*)value; break;
            case 4: d = *(float*)value; break;
            case 5: d = *(double*)value; break;
            case 11: d = *(short*)value; break;
            case 8:
                if (!double.TryParse(new string((char*)*(int*)value), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return DISP_E_TYPEMISMATCH;
                break;
            default:
                return DISP_E_TYPEMISMATCH;
            }
            d = Math.Round(d, MidpointRounding.ToEven);
            if (d < int.MinValue || d > int.MaxValue)
                return DISP_E_OVERFLOW;
            *result = (int)d;
            return 0;
        }

        internal static byte* Value(tagTVariant* v) => (byte*)v + 8;
    }

    /// <summary>Strings as the engine hands them over: UTF-16, zero-terminated, with their byte
    /// length in the 4 bytes before the first character.</summary>
    public static unsafe class BStr
    {
        public static ushort* Copy(ushort* s) => s == null ? null : FromString(new string((char*)s));

        public static ushort* FromString(string s)
        {
            if (s == null)
                return null;
            byte* p = (byte*)Heap.Alloc((uint)(4 + 2 * s.Length + 2));
            *(int*)p = 2 * s.Length;
            fixed (char* c = s)
                Buffer.MemoryCopy(c, p + 4, 2 * s.Length, 2 * s.Length);
            return (ushort*)(p + 4);
        }

        public static void Free(ushort* s)
        {
            if (s != null)
                Heap.Free((byte*)s - 4);
        }
    }
}
