using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FensaFen;
using TalretecVBA;
using TalretecVBA.Storage.Forms;
using TalretecVBA.VariantUtil;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Module1's handlers as the engine calls them: each native object is laid out on the engine's
/// heap with its slots at the offsets the handler reads.
/// </summary>
public unsafe class Module1Tests
{
    const int Unsupported = -2147221059, NoArgument = -2147221499, TypeMismatch = Variant.DISP_E_TYPEMISMATCH;

    /// <summary>A zeroed native object; the engine passes the pointer at offset at.</summary>
    internal static byte* Native(int at) => (byte*)Heap.Alloc(512) + at;

    internal static void Slot(byte* slot, object target) => *(int*)slot = (int)GCHandle.ToIntPtr(GCHandle.Alloc(target));

    internal static tagTVariant* Int(int value) => Var(3, value);

    internal static tagTVariant* Text(string text) => Var(8, (int)BStr.FromString(text));

    internal static tagTVariant* Var(ushort vt, int value)
    {
        tagTVariant* v = (tagTVariant*)Heap.Alloc(16);
        v->vt = vt;
        *(int*)((byte*)v + 8) = value;
        return v;
    }

    internal static int Value(tagTVariant* v) => *(int*)((byte*)v + 8);

    internal static string TextOf(tagTVariant* v) => new string((char*)Value(v));

    static float Dpi(Control control, bool vertical)
    {
        using var graphics = control.CreateGraphics();
        return vertical ? graphics.DpiY : graphics.DpiX;
    }

    static fmString* FmString(string text)
    {
        byte* fm = (byte*)Heap.Alloc(32);
        *(int*)fm = text.Length | unchecked((int)0x80000000);
        fixed (char* chars = text)
            Module1.WStringConstruct((std.wstring*)(fm + 8), (ushort*)chars);
        return (fmString*)fm;
    }

    [Fact]
    public void FormScrollIsPutInPointsAndGotInPoints()
    {
        using var form = new FensaFen.Form { Width = 200, Height = 200 };
        form.Show();
        byte* self = Native(188);
        Slot(self - 188, form);
        Slot(self + 4, form);
        WForm* wform = (WForm*)self;
        tagTVariant* result = Var(0, 0);

        Assert.Equal(0, Module1.FormSetScrollHeight(wform, Int(1500), null));
        Assert.Equal((int)(1500 * Dpi(form, true) / 72.0), form.ScrollHeight);
        Assert.Equal(0, Module1.FormSetScrollWidth(wform, Var(0x400C, (int)Int(1200)), null));
        Assert.Equal((int)(1200 * Dpi(form, false) / 72.0), form.ScrollWidth);
        Assert.Equal(0, Module1.FormSetScrollTop(wform, Int(30), null));
        Assert.Equal((int)(30 * Dpi(form, true) / 72.0), form.ScrollTop);
        Assert.Equal(0, Module1.FormSetScrollLeft(wform, Int(15), null));
        Assert.Equal((int)(15 * Dpi(form, false) / 72.0), form.ScrollLeft);
        Assert.Equal(0, Module1.FormGetScrollHeight(wform, null, result));
        Assert.Equal(3, result->vt);
        Assert.Equal(1500, Value(result));

        // VT_NULL changes nothing, no argument and a word are refused.
        Assert.Equal(0, Module1.FormSetScrollHeight(wform, Var(1, 0), null));
        Assert.Equal(NoArgument, Module1.FormSetScrollHeight(wform, null, null));
        Assert.Equal(TypeMismatch, Module1.FormSetScrollHeight(wform, Text("tall"), null));
        Module1.FormGetScrollHeight(wform, null, result);
        Assert.Equal(1500, Value(result));
    }

    [Fact]
    public void FormMembers()
    {
        using var form = new FensaFen.Form();
        form.Show();
        byte* self = Native(188);
        Slot(self + 4, form);
        Slot(self + 84, form);
        ITalretecVBAUnknown* obj = ITalretecVBAUnknown.Create(form);
        *(int*)(self - 32) = (int)obj;
        WForm* wform = (WForm*)self;
        tagTVariant* result = Var(0, 0);

        Assert.Equal(0, Module1.FormGetObject(wform, null, result));
        Assert.Equal(9, result->vt);
        Assert.Equal((int)obj, Value(result));
        Assert.Equal(3u, ITalretecVBAUnknown.AddRef(obj));

        Assert.Equal(0, Module1.FormSetCaption(wform, Text("Orders"), null));
        Assert.Equal("Orders", form.Text);
        Module1.FormGetCaption(wform, null, result);
        Assert.Equal("Orders", TextOf(result));
        Assert.Equal(0, Module1.FormSetHeight(wform, Int(144), null));
        Assert.Equal((int)(144 * Dpi(form, true) / 72.0), form.Height);
        Module1.FormGetEnabled(wform, null, result);
        Assert.Equal(11, result->vt);
        Assert.Equal(-1, (short)Value(result));

        Assert.Equal(0, Module1.FormRepaint(wform, null, null));
        Cursor.Current = Cursors.Default;
        Assert.Equal(Unsupported, Module1.FormToggleHelpCursor(wform, null, null));
        Assert.Equal(Cursors.Help, form.Cursor);
        Cursor.Current = Cursors.Help;
        Module1.FormToggleHelpCursor(wform, null, null);
        Assert.Equal(Cursors.Arrow, form.Cursor);
        Assert.Equal(Unsupported, Module1.FormUnsupported1(wform, null, null));
        Assert.Equal(0, Module1.FormHide(wform, null, null));
        Assert.False(form.Visible);
    }

    [Fact]
    public void PageMembers()
    {
        using var page = new Page();
        byte* self = Native(72);
        Slot(self + 84, page);
        Slot(self + 276, page);
        WPage* wpage = (WPage*)self;

        Module1.PageSetCaption(wpage, FmString("First page"));
        Module1.PageSetTabName(wpage, FmString("pgFirst"));
        Module1.PageSetTag(wpage, FmString("7"));
        Module1.PageSetAccelerator(wpage, FmString("F"));
        Module1.PageSetAccelerator(wpage, FmString(""));
        Assert.Equal(("First page", "pgFirst", "7", "F"), (page.Text, page.Name, (string)page.Tag, page.Accelerator));
        Module1.PageSetCaption(wpage, FmString(""));
        Assert.Equal("", page.Text);

        uint flags = 2;
        Module1.PageSetFlags(wpage, (TabStripTabFlag*)&flags);
        Assert.True(page.Enabled);
        Assert.False(page.Visible);

        Module1.PageSetToolTip(wpage, FmString("Open orders"));
        Assert.Equal("Open orders", new string((char*)*(int*)(self + 112)));
        Assert.Equal("Open orders", page.ToolTipText);
        page.ToolTipText = "";
        Module1.PageApplyToolTip(wpage);
        Assert.Equal("Open orders", page.ToolTipText);

        // ControlTipText is kept in the control's part, 72 bytes on.
        WPage* control = (WPage*)(self + 72);
        Slot(self + 72 + 84, page);
        tagTVariant* result = Var(0, 0);
        Assert.Equal(0, Module1.PageSetControlTipText(control, Text("Orders not shipped"), null));
        Assert.Equal("Orders not shipped", page.ToolTipText);
        Module1.PageForward1(control, null, result);
        Assert.Equal("Orders not shipped", TextOf(result));
        Assert.Equal(TypeMismatch, Module1.PageSetControlTipText(control, Int(1), null));
        Assert.Equal("Orders not shipped", page.ToolTipText);
    }

    [Fact]
    public void ObjectsAndOptionButtonValue()
    {
        byte* self = Native(84);
        ITalretecVBAUnknown* obj = ITalretecVBAUnknown.Create(new object());
        *(int*)(self - 32) = (int)obj;
        *(int*)(self - 84) = -1;
        tagTVariant* result = Var(0, 0);

        Module1.PageGetObject((WPage*)self, null, result);
        Assert.Equal((9, (int)obj), (result->vt, Value(result)));
        Module1.VariantClear(result);
        Module1.MultiPageGetObject((WMultiPage*)self, null, result);
        Assert.Equal((int)obj, Value(result));
        Module1.FrameGetObject((WFrame*)self, null, result);
        Assert.Equal((int)obj, Value(result));
        Assert.Equal(0, Module1.OptionButtonGetValue((WOptionButton*)self, null, result));
        Assert.Equal((3, -1), (result->vt, Value(result)));
        Assert.Equal(0u, ITalretecVBAUnknown.Release(obj));
    }

    [Fact]
    public void ListBoxMembers()
    {
        using var listBox = new FensaFen.ListBox();
        listBox.CreateControl();
        byte* self = Native(0);
        Slot(self + 4, listBox);
        Slot(self + 132, listBox);
        Slot(self + 196, listBox);
        var events = new System.Collections.Generic.List<string>();
        WControlEventListener* listener = WControlEventListener.Create((name, args) => events.Add(name + string.Join(",", args)));
        *(int*)self = (int)listener;
        *(int*)(self + 80) = (int)listener;
        WListBox* wlist = (WListBox*)self;
        void* data = SafeArray.Create(2, 2);
        foreach (var (row, col) in new[] { (0u, 0u), (0u, 1u), (1u, 0u), (1u, 1u) })
            *SafeArray.Element(data, row, col) = *Text("ab"[(int)col] + row.ToString());
        listBox.DataSource = (tagSAFEARRAY*)data;
        listBox.Items[1].Selected = true;
        listBox.BoundColumn = 2;
        tagTVariant* result = Var(0, 0);

        Assert.Equal(0, Module1.ListBoxGetValue(wlist, null, result));
        Assert.Equal("b1", TextOf(result));
        Assert.Equal(0, Module1.ListBoxHeaderRowCount(wlist));
        listBox.ColumnHeads = true;
        Assert.Equal(1, Module1.ListBoxHeaderRowCount(wlist));
        Assert.Equal(0, Module1.ListBoxClearSelection(wlist, null, null));
        Assert.Empty(listBox.SelectedIndices);
        Module1.ListBoxRaiseItemText(wlist, 1, 0, result);
        Assert.Equal(new[] { "Change", "ItemText1,0," + (IntPtr)result }, events);
        Assert.Equal(0, Module1.ListBoxClear(wlist, null, null));
        Assert.Empty(listBox.Items);
        Assert.Equal(0, *(int*)((byte*)data + 12));
    }

    [Fact]
    public void ControlsKeepTheirOrder()
    {
        using var panel = new Panel { Width = 300, Height = 300 };
        panel.CreateControl();
        byte* self = Native(0);
        Slot(self + 84, panel);
        Slot(self + 204, panel.Controls);
        WControls* controls = (WControls*)self;

        // A control goes directly behind the container it overlaps; one that overlaps none, the
        // containers too, stays in front.
        var frame = new FensaFen.Frame { Bounds = new System.Drawing.Rectangle(0, 0, 100, 100) };
        var list = new FensaFen.ListBox { Bounds = new System.Drawing.Rectangle(150, 0, 50, 50) };
        var inside = new TextBox { Bounds = new System.Drawing.Rectangle(10, 10, 50, 20) };
        var apart = new TextBox { Bounds = new System.Drawing.Rectangle(200, 200, 50, 20) };
        Module1.ControlsAddBehindContainer(controls, (clsIDCacheIndex)99, apart);
        Module1.ControlsAddBehindContainer(controls, (clsIDCacheIndex)99, frame);
        Module1.ControlsAddBehindContainer(controls, (clsIDCacheIndex)99, list);
        Module1.ControlsAddBehindContainer(controls, (clsIDCacheIndex)99, inside);
        Assert.Equal(new Control[] { list, frame, inside, apart }, panel.Controls.Cast<Control>());

        panel.Controls.Clear();
        var first = new RadioButton();
        var toggle = new CheckBox { Appearance = Appearance.Button };
        var second = new RadioButton();
        var text = new TextBox();
        Module1.ControlsAddGrouped(controls, clsIDCacheIndex.clsIDAccess_OptionButton, first);
        Module1.ControlsAddGrouped(controls, clsIDCacheIndex.clsIDAccess_ToggleButton, toggle);
        Module1.ControlsAddGrouped(controls, clsIDCacheIndex.clsIDAccess_Checkbox, second);
        Module1.ControlsAddGrouped(controls, (clsIDCacheIndex)99, text);
        Assert.Equal(new Control[] { toggle, first, second, text }, panel.Controls.Cast<Control>());
        Assert.Equal((3, 1), (*(int*)(self + 260), *(int*)(self + 264)));

        int flags = 4 | 8;
        Assert.Equal(3, Module1.ControlsKeepScrollBarsVisibleFromFlags(controls, (FormScrollBarFlags*)&flags));
        Assert.Equal(0, Module1.ControlsScrollBarsFromFlags(controls, (FormScrollBarFlags*)&flags));
        flags = 2;
        Assert.Equal((int)fmScrollBars.fmScrollBarsVertical, Module1.ControlsScrollBarsFromFlags(controls, (FormScrollBarFlags*)&flags));
        Assert.Equal(0, Module1.ControlsKeepScrollBarsVisibleFromFlags(controls, null));

        std.StringIntMap* tree = (std.StringIntMap*)(self + 208);
        Module1.StringIntMapInit(tree, null);
        InsertKey(tree, "Option1");
        Assert.Equal(1u, Module1.StringIntMapSize(tree));
        Module1.ControlsReset(controls);
        Assert.Equal((0u, 0, 0), (Module1.StringIntMapSize(tree), *(int*)(self + 260), *(int*)(self + 264)));
        Assert.Equal(*(int*)tree, *(int*)(*(int*)tree + 4));
    }

    static std.StringIntMapIterator* InsertKey(std.StringIntMap* tree, string key)
    {
        std.wstring* text = (std.wstring*)Heap.Alloc(24);
        fixed (char* chars = key)
            Module1.WStringConstruct(text, (ushort*)chars);
        std.StringIntMapIterator* ret = (std.StringIntMapIterator*)Heap.Alloc(4);
        int keyTuple = (int)text;
        return Module1.StringIntMapEmplaceHintCopyKey(tree, ret, default, null, (std.WStringRefTuple*)&keyTuple, null);
    }

    [Fact]
    public void DataObjectGoesThroughTheClipboard()
    {
        byte* self = Native(0);
        Module1.DataObjectHandleInit((DataObjectHandle*)(self + 4), new DataObject(DataFormats.UnicodeText, "Order 7"));
        Assert.Equal(0, Module1.DataObjectPutInClipboard((WDataObject*)self, null, null));
        Module1.DataObjectClear((WDataObject*)self, null, null);
        Assert.Null(Module1.DataObjectHandleValue((DataObjectHandle*)(self + 4)));
        Assert.Equal(0, Module1.DataObjectGetFromClipboard((WDataObject*)self, null, null));
        Assert.Equal("Order 7", Module1.DataObjectHandleValue((DataObjectHandle*)(self + 4)).GetData(DataFormats.UnicodeText));
    }

    [Fact]
    public void ReturnValueAndVariantSetters()
    {
        byte* self = Native(0);
        tagTVariant* result = Var(0, 0);
        Assert.Equal(0, Module1.ReturnValueSetValue((WReturnValue*)self, Var(0x400C, (int)Text("ok")), null));
        Assert.Equal(0, Module1.ReturnValueGetValue((WReturnValue*)self, null, result));
        Assert.Equal("ok", TextOf(result));
        Assert.NotEqual(Value(result), *(int*)(self + 32));
        Assert.Equal(NoArgument, Module1.ReturnValueSetValue((WReturnValue*)self, null, null));
        Assert.Equal(0, Module1.ReturnValueSetValue((WReturnValue*)self, Var(0x0FFF, 0), null));
        Assert.Equal((10, Variant.DISP_E_BADVARTYPE), ((int)*(ushort*)(self + 24), *(int*)(self + 32)));

        CVariant* v = (CVariant*)result;
        Module1.CVariantAssign(v, 5);
        Assert.Equal((3, 5), ((int)result->vt, Value(result)));
        Module1.CVariantAssign(v, 2.5f);
        Assert.Equal((4, 2.5f), ((int)result->vt, *(float*)((byte*)result + 8)));
        Module1.CVariantAssign(v, true);
        Assert.Equal((11, -1), ((int)result->vt, (int)*(short*)((byte*)result + 8)));
        Module1.CVariantFromUInt(v, uint.MaxValue);
        Assert.Equal((19, uint.MaxValue), ((int)result->vt, *(uint*)((byte*)result + 8)));
        Module1.CVariantAssign(v, (CVariant*)Var(0x0FFF, 0));
        Assert.Equal((10, Variant.DISP_E_BADVARTYPE), ((int)result->vt, Value(result)));
    }

    static int exitCalls;

    static void OnExit() => exitCalls++;

    [Fact]
    public void StartUpReadiesTheLockAndGrowsTheExitList()
    {
        Assert.True(Module1.IsLockInitialized());
        Assert.Equal(32u, Module1.__exit_list_size_app_domain);
        Assert.Equal(-1, Module1._atexit_helper(null, null, null, null));
        fixed (uint* size = &Module1.__exit_list_size)
        fixed (void*** end = &Module1.__onexitend_m)
        fixed (void*** begin = &Module1.__onexitbegin_m)
        {
            for (int i = 0; i < 33; i++)
                Assert.Equal(0, Module1._atexit_helper(&OnExit, size, end, begin));
            Assert.Equal(64u, *size);
            byte* first = (byte*)Module1.DecodePointer((void*)*(int*)begin);
            Assert.Equal(33 * 4, (int)((byte*)Module1.DecodePointer((void*)*(int*)end) - first));
            ((delegate*<void>)*(nint*)(first + 32 * 4))();
        }
        Assert.Equal(1, exitCalls);
    }

    [Fact]
    public void StringSearchesComparesAndTreeLookup()
    {
        TString* text = (TString*)Heap.Alloc(24);
        TString* part = (TString*)Heap.Alloc(24);
        fixed (char* chars = "Orders shipped")
            Module1.TStringInit(text, (ushort*)chars);
        fixed (char* chars = "SHIP")
            Module1.TStringInit(part, (ushort*)chars);
        std.wstring* kd = (std.wstring*)text;
        Assert.Equal(14u, Module1.WStringSize(kd));
        Assert.Equal(5u, Module1.WStringFindChar(kd, 's', 0));
        Assert.Equal(7u, Module1.WStringFindChar(kd, 's', 6));
        Assert.Equal(uint.MaxValue, Module1.WStringFindChar(kd, 's', 14));
        Assert.Equal(uint.MaxValue, Module1.TStringIndexOf(text, part, 0, TString.CaseSensitivity.CaseSensitive));
        Assert.Equal(7u, Module1.TStringIndexOf(text, part, 0, TString.CaseSensitivity.CaseInsensitive));
        Assert.True(Module1.WStringCompare(kd, (std.wstring*)part) < 0);
        Assert.True(Module1.WStringCompare((std.wstring*)part, kd) > 0);
        Assert.Equal(0, Module1.WStringCompare(kd, kd));

        bool ok;
        fixed (char* chars = "-42")
            Module1.TStringInit(part, (ushort*)chars);
        Assert.Equal(-42, Module1.TStringParseInt(part, 10, &ok));
        Assert.True(ok);
        Module1.TStringParseInt(text, 10, &ok);
        Assert.False(ok);

        std.StringIntMap* tree = (std.StringIntMap*)Heap.Alloc(8);
        Module1.StringIntMapInit(tree, null);
        foreach (string key in new[] { "m", "c", "x", "a", "e", "c" })
            InsertKey(tree, key);
        Assert.Equal(5u, Module1.StringIntMapSize(tree));
        std.wstring* find = (std.wstring*)Heap.Alloc(24);
        string Lookup(string key)
        {
            fixed (char* chars = key)
                Module1.WStringConstruct(find, (ushort*)chars);
            std.StringIntMapNode* node = Module1.StringIntMapLowerBoundNode(tree, find);
            return (int)node == *(int*)tree ? null : Strings.Text((TString*)((byte*)node + 16));
        }
        Assert.Equal(("c", "e", "m", null), (Lookup("c"), Lookup("d"), Lookup("f"), Lookup("y")));
        std.StringIntMapConstIterator it = default;
        *(int*)&it = *(int*)*(int*)tree;
        string order = "";
        for (; *(int*)&it != *(int*)tree; Module1.StringIntMapConstIteratorIncrement(&it))
            order += Strings.Text((TString*)(*(int*)&it + 16));
        Assert.Equal("acemx", order);
    }
}
