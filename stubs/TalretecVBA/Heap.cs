// Stand-in for the TalretecVBA engine's native heap (see README.md). FensaFen keeps addresses in
// 32-bit slots, as the engine's 32-bit build did, so the memory is mapped below 2 GB.
using System;
using System.Runtime.InteropServices;

namespace TalretecVBA
{
    public static unsafe class Heap
    {
        const long Size = 64 << 20;
        static readonly byte* start = Map();
        static long used;
        // Freed blocks by size; each block keeps its size in the 8 bytes before it.
        static readonly System.Collections.Generic.Dictionary<uint, System.Collections.Generic.Stack<IntPtr>> free = new();

        [DllImport("libc", SetLastError = true)]
        static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        static byte* Map()
        {
            // PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS; the address is a hint.
            for (long hint = 0x20000000; hint < 0x80000000L - Size; hint += 0x10000000)
            {
                long p = (long)mmap(new IntPtr(hint), new UIntPtr((ulong)Size), 3, 0x22, -1, IntPtr.Zero);
                if (p > 0 && p + Size <= 0x80000000L)
                    return (byte*)p;
            }
            throw new OutOfMemoryException("no memory below 2 GB");
        }

        /// <summary>Zeroed memory whose address fits a 32-bit slot.</summary>
        public static void* Alloc(uint size)
        {
            size = (size + 7) & ~7u;
            lock (free)
            {
                byte* p;
                if (free.TryGetValue(size, out var blocks) && blocks.Count > 0)
                    p = (byte*)blocks.Pop();
                else
                {
                    if (used + size + 8 > Size)
                        throw new OutOfMemoryException();
                    p = start + used + 8;
                    used += size + 8;
                    *(uint*)(p - 8) = size;
                }
                for (uint i = 0; i < size; i++)
                    p[i] = 0;
                return p;
            }
        }

        public static void Free(void* p)
        {
            if (p == null)
                return;
            uint size = *(uint*)((byte*)p - 8);
            lock (free)
            {
                if (!free.TryGetValue(size, out var blocks))
                    free[size] = blocks = new System.Collections.Generic.Stack<IntPtr>();
                blocks.Push((IntPtr)p);
            }
        }
    }
}
