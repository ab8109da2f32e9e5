// Stand-in for the TalretecVBA engine's arrays of VARIANTs (see README.md), laid out as a
// SAFEARRAY: cDims +0, fFeatures +2, cbElements +4, cLocks +8, pvData +12, bounds from +16
// (cElements, lLbound), the last dimension first. A list of rows and columns keeps its column
// count in bound 0 and element (row, col) at row + col * rows.
namespace TalretecVBA
{
    public static unsafe class SafeArray
    {
        /// <summary>A one-dimensional array of rows, or, with columns, a two-dimensional list.</summary>
        public static void* Create(uint rows, uint columns = 0)
        {
            ushort dims = (ushort)(columns == 0 ? 1 : 2);
            byte* psa = (byte*)Heap.Alloc(16u + 8u * dims);
            *(ushort*)psa = dims;
            *(int*)(psa + 4) = 16;
            *(uint*)(psa + 16) = columns == 0 ? rows : columns;
            if (dims == 2)
                *(uint*)(psa + 24) = rows;
            *(int*)(psa + 12) = (int)Heap.Alloc(16 * rows * (columns == 0 ? 1 : columns));
            return psa;
        }

        public static uint Count(void* psa)
        {
            uint count = 1;
            for (int i = 0; i < *(ushort*)psa; i++)
                count *= *(uint*)((byte*)psa + 16 + 8 * i);
            return count;
        }

        public static uint Rows(void* psa) => *RowBound(psa);

        // The rows' element count: bound 0 of a one-dimensional array, else bound 1.
        static uint* RowBound(void* psa) => (uint*)((byte*)psa + (*(ushort*)psa == 1 ? 16 : 24));

        public static uint Columns(void* psa) => *(ushort*)psa == 1 ? 1 : *(uint*)((byte*)psa + 16);

        public static tagTVariant* Element(void* psa, uint row, uint column)
            => (tagTVariant*)(*(int*)((byte*)psa + 12) + 16 * (row + column * Rows(psa)));

        /// <summary>Clears every element and frees the data.</summary>
        public static int DestroyData(void* psa)
        {
            tagTVariant* data = (tagTVariant*)*(int*)((byte*)psa + 12);
            if (data != null)
            {
                for (uint i = Count(psa); i > 0; i--)
                    Variant.Clear(data + i - 1);
                Heap.Free(data);
            }
            *(int*)((byte*)psa + 12) = 0;
            return 0;
        }

        public static int Destroy(void* psa)
        {
            DestroyData(psa);
            Heap.Free(psa);
            return 0;
        }

        /// <summary>Makes room for an empty row at index, moving the later rows down.</summary>
        public static void InsertRow(void* psa, uint index) => Resize(psa, index, 1);

        /// <summary>Clears the row at index and moves the later rows up.</summary>
        public static void RemoveRow(void* psa, uint index)
        {
            for (uint col = 0; col < Columns(psa); col++)
                Variant.Clear(Element(psa, index, col));
            Resize(psa, index, -1);
        }

        static void Resize(void* psa, uint index, int delta)
        {
            uint rows = Rows(psa), columns = Columns(psa), newRows = (uint)(rows + delta);
            tagTVariant* old = (tagTVariant*)*(int*)((byte*)psa + 12);
            tagTVariant* data = (tagTVariant*)Heap.Alloc(16 * newRows * columns);
            for (uint col = 0; col < columns; col++)
                for (uint row = 0; row < rows; row++)
                    if (row != index || delta > 0)
                        data[col * newRows + (row < index ? row : (uint)(row + delta))] = old[col * rows + row];
            Heap.Free(old);
            *(int*)((byte*)psa + 12) = (int)data;
            *RowBound(psa) = newRows;
        }
    }
}
