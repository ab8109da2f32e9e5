// Stand-in for the TalretecVBA engine's string calls and for the few Windows calls Mono lacks
// (see README.md).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalretecVBA
{
    public static unsafe class Strings
    {
        /// <summary>The text of a TString (std::wstring layout: characters inline while the
        /// capacity at +20 is below 8, else a pointer in the first word; length at +16).</summary>
        public static string Text(TString* s)
        {
            char* chars = *(uint*)((byte*)s + 20) < 8 ? (char*)s : (char*)*(int*)s;
            return new string(chars, 0, *(int*)((byte*)s + 16));
        }

        /// <summary>Index of the first n characters of what in s, from index from, or -1.</summary>
        public static int Find(TString* s, ushort* what, uint n, uint from, TString.CaseSensitivity cs)
        {
            string text = Text(s);
            if (from > text.Length)
                return -1;
            return text.IndexOf(new string((char*)what, 0, (int)n), (int)from,
                cs == TString.CaseSensitivity.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The string as an integer in base 2, 8, 10 or 16; ok tells whether it was one.</summary>
        public static int ToInt(TString* s, int numberBase, bool* ok)
        {
            int value = 0;
            bool valid = true;
            try
            {
                value = Convert.ToInt32(Text(s).Trim(), numberBase);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
            {
                valid = false;
            }
            if (ok != null)
                *ok = valid;
            return value;
        }

        /// <summary>The length kept in the low 31 bits of an fmString's count word.</summary>
        public static int Length(Storage.Forms.CountOfSizeWithCompressionFlag* count) => *(int*)count & 0x7FFFFFFF;
    }

    public static unsafe class Win32
    {
        static readonly List<IntPtr> encoded = new List<IntPtr>();
        static readonly int cookie = new Random().Next(1, 0x10000000);

        /// <summary>Encodes a pointer as a value that fits a 32-bit slot and that only DecodePointer
        /// turns back into the pointer.</summary>
        public static void* EncodePointer(void* p)
        {
            lock (encoded)
            {
                int index = encoded.IndexOf((IntPtr)p);
                if (index < 0)
                {
                    index = encoded.Count;
                    encoded.Add((IntPtr)p);
                }
                return (void*)((index + 1) ^ cookie);
            }
        }

        public static void* DecodePointer(void* p)
        {
            lock (encoded)
                return (void*)encoded[((int)(long)p ^ cookie) - 1];
        }

        const uint RDW_INVALIDATE = 0x1, RDW_ALLCHILDREN = 0x80, RDW_UPDATENOW = 0x100;

        /// <summary>Invalidates the window's control (with its children when asked to) and
        /// updates it, as the flags ask; the update rectangle and region are not taken.</summary>
        public static int RedrawWindow(int hWnd, int lprcUpdate, int hrgnUpdate, uint flags)
        {
            Control control = Control.FromHandle(new IntPtr(hWnd));
            if (control == null)
                return 0;
            if ((flags & RDW_INVALIDATE) != 0)
                control.Invalidate((flags & RDW_ALLCHILDREN) != 0);
            if ((flags & RDW_UPDATENOW) != 0)
                control.Update();
            return 1;
        }
    }
}
