using System.Windows.Forms;
using FensaFen;
using TalretecVBA;
using Xunit;
using ListBox = FensaFen.ListBox;

namespace Security.Tests
{
    public unsafe class ControlTests
    {
        // A list of rows and columns of strings, as the engine hands it over.
        static tagSAFEARRAY* List(params string[][] rows)
        {
            tagSAFEARRAY* psa = (tagSAFEARRAY*)SafeArray.Create((uint)rows.Length, (uint)rows[0].Length);
            for (uint row = 0; row < rows.Length; row++)
                for (uint col = 0; col < rows[row].Length; col++)
                    Put(SafeArray.Element(psa, row, col), rows[row][col]);
            return psa;
        }

        static void Put(tagTVariant* v, string text)
        {
            v->vt = 8;
            *(int*)((byte*)v + 8) = (int)BStr.FromString(text);
        }

        static string Text(tagTVariant* v) => v->vt == 8 ? new string((char*)*(int*)((byte*)v + 8)) : null;

        static string Cell(void* psa, uint row, uint col) => Text(SafeArray.Element(psa, row, col));

        static ushort* Str(string s) => BStr.FromString(s);

        [Fact]
        public void PlainListKeepsArrayAndViewInStep()
        {
            var box = new ListBox();
            tagSAFEARRAY* list = List(new[] { "a0", "a1" }, new[] { "b0", "b1" });
            box.DataSource = list;
            Assert.Equal(2, box.Columns.Count);
            Assert.Equal(new[] { "a0", "b0" }, new[] { box.Items[0].Text, box.Items[1].Text });
            Assert.Equal("b1", box.Items[1].SubItems[1].Text);

            box.AddItem(1, Str("x"));
            Assert.Equal(3u, SafeArray.Rows(list));
            Assert.Equal(new[] { "a0", "x", "b0" }, new[] { Cell(list, 0, 0), Cell(list, 1, 0), Cell(list, 2, 0) });
            Assert.Null(Cell(list, 1, 1));
            Assert.Equal("x", box.Items[1].Text);
            box.PutItem(1, 1, Str("y"));
            Assert.Equal("y", Cell(list, 1, 1));
            Assert.Equal("y", box.Items[1].SubItems[1].Text);

            // The cover ColumnData hands out is the list transposed: (column, row).
            tagSAFEARRAY* columns = box.ColumnData;
            Assert.Equal(2u, SafeArray.Rows(columns));
            Assert.Equal("b1", Cell(columns, 1, 2));
            box.RemoveItem(0);
            Assert.Equal(new[] { "x", "b0" }, new[] { Cell(list, 0, 0), Cell(list, 1, 0) });
            Assert.Equal(new[] { "x", "b0" }, new[] { box.Items[0].Text, box.Items[1].Text });
            Assert.Equal("b0", Cell(box.ColumnData, 0, 1));

            // Past the end: neither array nor view changes, even with a cover out.
            box.RemoveItem(2);
            box.AddItem(3, Str("z"));
            box.PutItem(2, 0, Str("z"));
            box.PutItem(0, 2, Str("z"));
            Assert.Equal(2u, SafeArray.Rows(list));
            Assert.Equal(2, box.Items.Count);
            Assert.Equal("x", Cell(list, 0, 0));

            // A new array replaces the old, whose data is released; a one-dimensional one is one column.
            tagSAFEARRAY* single = (tagSAFEARRAY*)SafeArray.Create(1);
            Put(SafeArray.Element(single, 0, 0), "q");
            box.ListData = single;
            Assert.Equal(0, *(int*)((byte*)list + 12));
            Assert.Single(box.Columns);
            box.AddItem(1, Str("r"));
            Assert.Equal(new[] { "q", "r" }, new[] { Cell(single, 0, 0), Cell(single, 1, 0) });
            Assert.Equal(new[] { "q", "r" }, new[] { box.Items[0].Text, box.Items[1].Text });

            // A fresh ListBox filled by AddItem alone has the column its rows show in.
            var fresh = new ListBox();
            fresh.AddItem(0, Str("n"));
            Assert.Single(fresh.Columns);
            Assert.Equal("n", fresh.Items[0].Text);
        }

        [Fact]
        public void VirtualListAsksTheArrayForItsRowsAndClears()
        {
            var box = new ListBox { VirtualMode = true };
            box.DataSource = List(new[] { "a0", "a1" });
            Assert.Equal("a1", box.Items[0].SubItems[1].Text);
            box.AddItem(1, Str("x"));
            box.AddItem(5, Str("z"));
            Assert.Equal(2, box.VirtualListSize);
            box.PutItem(1, 1, Str("y"));
            Assert.Equal("y", box.Items[1].SubItems[1].Text);
            box.RemoveItem(0);
            Assert.Equal(1, box.VirtualListSize);
            Assert.Equal("x", box.Items[0].Text);

            // The engine's Clear leaves no rows and no column; AddItem then starts a one-column list.
            byte* self = Module1Tests.Native(0);
            Module1Tests.Slot(self + 4, box);
            Assert.Equal(0, Module1.ListBoxClear((WListBox*)self, null, null));
            Assert.Equal((0, 0), (box.VirtualListSize, box.Columns.Count));
            box.AddItem(0, Str("n"));
            Assert.Single(box.Columns);
            Assert.Equal(1, box.VirtualListSize);
            Assert.Equal("n", box.Items[0].Text);
        }

        // Module1Tests.ListBoxMembers takes the handlers' path; here the rules of the header and the value.
        [Fact]
        public void ColumnHeadsAndBoundColumnDecideHeaderAndValue()
        {
            using var box = new ListBox();
            box.CreateControl(); // Mono keeps a selection only once the view has its window
            box.DataSource = List(new[] { "a0", "a1" }, new[] { "b0", "b1" });
            Assert.Equal(ColumnHeaderStyle.None, box.HeaderStyle);
            box.ColumnHeads = true;
            Assert.Equal(ColumnHeaderStyle.Nonclickable, box.HeaderStyle);

            tagTVariant result = default;
            box.GetValue(box.BoundColumn, &result);
            Assert.Equal(0, result.vt);
            box.Items[1].Selected = true;
            box.GetValue(box.BoundColumn, &result);
            Assert.Equal("b0", Text(&result));

            // A column outside the list leaves the result as it was.
            Variant.Clear(&result);
            box.GetValue(0, &result);
            box.GetValue(3, &result);
            Assert.Equal(0, result.vt);
        }
    }
}
