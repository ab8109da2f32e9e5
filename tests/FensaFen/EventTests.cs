/*
 * Drives FensaFen's event forwarders end to end. A fake engine dispatch records each call as text
 * such as "MouseDown(1,0,15,16)", and each test wires a forwarder, shows the form and compares
 * that log. Input is real X input: Mouse warps the pointer, walks XQueryPointer down to the
 * innermost window under it and sends hand-built XEvents there, while Key sends press and release
 * straight to a control's window. Pump then runs the WinForms loop so the handlers fire. Show
 * clears what showing logged, and Moves strips warp moves, so assertions see only what a step
 * caused.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using FensaFen;
using Xunit;

/// <summary>
/// The event classes as the engine uses them: made with the engine stand-in's object, wired, then
/// driven under Xvfb by X input sent to the window under the pointer.
/// </summary>
public unsafe class EventTests : IDisposable
{
    public class Host : UserControl
    {
    }

    /// <summary>
    /// Lets the test reach the protected WndProc of WPassEventControl.
    /// </summary>
    class PassProbe : WPassEventControl
    {
        public PassProbe(Control control) : base(control) { }

        /// <summary>
        /// Runs msg through WndProc with zero wParam and lParam and returns the Result the handler
        /// set.
        /// </summary>
        public IntPtr Send(int msg)
        {
            Message m = Message.Create(Handle, msg, IntPtr.Zero, IntPtr.Zero);
            WndProc(ref m);
            return m.Result;
        }
    }

    /// <summary>
    /// Engine calls in arrival order, each as name(args joined by commas); tests compare it whole,
    /// so an extra or missing call fails.
    /// </summary>
    readonly List<string> events = new List<string>();
    readonly ITalretecVBADispatch* engine;
    /// <summary>
    /// Read by the dispatch callback on every QueryClose and copied into Cancel, so a test sets it
    /// before Close to veto or allow the close.
    /// </summary>
    bool cancelClose;
    /// <summary>
    /// At screen (0,0) and 400×300, so the pointer park at (600,450) lies outside it and (390,290)
    /// lies in it but outside parent.
    /// </summary>
    readonly System.Windows.Forms.Form form = new System.Windows.Forms.Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 400, 300) };
    readonly Host parent = new Host { Bounds = new Rectangle(20, 20, 300, 200) };
    /// <summary>
    /// Label at (10,10) in parent, so label point (5,6) is parent point (15,16), the coordinates
    /// the transparent forwarders report.
    /// </summary>
    readonly System.Windows.Forms.Label label = new System.Windows.Forms.Label { Bounds = new Rectangle(10, 10, 100, 30) };
    readonly TextBox text = new TextBox { Bounds = new Rectangle(10, 60, 100, 30) };

    public EventTests()
    {
        engine = ITalretecVBADispatch.Create((name, args) =>
        {
            if (args.Length == 1 && args[0] is WFormEvent.QueryCloseArgs close)
            {
                // The callback answers the veto and logs only the close reason, so the entry reads
                // QueryClose(vbFormControlMenu) rather than the args object.
                close.Cancel = cancelClose;
                args = new object[] { close.CloseReason };
            }
            events.Add(name + "(" + string.Join(",", args) + ")");
        });
        parent.Controls.AddRange(new Control[] { label, text });
        form.Controls.Add(parent);
    }

    public void Dispose() => form.Dispose();

    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport("libX11.so.6")] static extern bool XQueryPointer(IntPtr display, IntPtr w, out IntPtr root, out IntPtr child, out int rootX, out int rootY, out int x, out int y, out uint mask);
    [DllImport("libX11.so.6")] static extern int XKeysymToKeycode(IntPtr display, IntPtr keysym);
    /// <summary>
    /// The event goes over as a long[24], the size of an XEvent when longs are 64-bit.
    /// </summary>
    [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr w, bool propagate, IntPtr mask, long[] e);
    [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
    /// <summary>
    /// One connection for the whole class to the display named by DISPLAY, the server the forms are
    /// drawn on.
    /// </summary>
    static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);
    /// <summary>
    /// Timestamp of every sent event; Mouse adds 1000 per call, so events of one call share a time
    /// and separate calls are a second apart.
    /// </summary>
    static long time;
    const int KeyPress = 2, ButtonPress = 4, ButtonRelease = 5, Motion = 6;

    static void Pump(int ms = 150)
    {
        // Loops for ms milliseconds rather than calling DoEvents once, since sent X events and the
        // timers they start arrive asynchronously.
        for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < ms; Thread.Sleep(5))
            Application.DoEvents();
    }

    /// <summary>An X event (XKeyEvent, XButtonEvent and XMotionEvent share this layout) to the
    /// window w at (x, y) in it; detail is the key code or button, state the buttons held.</summary>
    static void Send(IntPtr w, int type, int x, int y, int rootX, int rootY, int detail, int state = 0, bool pump = true)
    {
        // 64-bit XKeyEvent layout: type at 0, window 4, time 7, then x,y and root x,y each packed
        // as two ints per long (low half first), state and keycode or button at 10, same_screen at
        // 11; serial, display, root and subwindow stay zero.
        long[] e = new long[24];
        e[0] = type;
        e[4] = (long)w;
        e[7] = time;
        e[8] = x | (long)y << 32;
        e[9] = rootX | (long)rootY << 32;
        e[10] = state | (long)detail << 32;
        e[11] = 1;
        // Mask for the type: KeyPress 2 gives 1<<0 and ButtonRelease 5 gives 1<<3, the X masks for
        // them, while motion takes PointerMotionMask, 1<<6.
        XSendEvent(display, w, false, (IntPtr)(type == Motion ? 1 << 6 : 1 << (type - 2)), e);
        XFlush(display);
        if (pump)
            Pump();
    }

    /// <summary>Moves the pointer to (x, y) of the control, then sends each event to the window
    /// under it. Presses at one X time make a double click; each call starts a second later.</summary>
    static void Mouse(Control control, int x, int y, int button, params int[] types)
    {
        time += 1000;
        Cursor.Position = control.PointToScreen(new Point(x, y));
        // Lets the warp land, and its MouseMove entries reach the log, before the pointer is
        // queried.
        Pump();
        IntPtr w = XDefaultRootWindow(display), root, child;
        int rootX, rootY, wx, wy;
        // Each query names the child of w holding the pointer; descending until there is none
        // leaves w the innermost window and wx, wy relative to it.
        while (XQueryPointer(display, w, out root, out child, out rootX, out rootY, out wx, out wy, out _) && child != IntPtr.Zero)
            w = child;
        foreach (int type in types)
            Send(w, type, wx, wy, rootX, rootY, button, type == Motion ? 0x100 : 0);
    }

    static void Click(Control control, int x, int y, int button = 1) => Mouse(control, x, y, button, ButtonPress, ButtonRelease);

    static void Key(Control control, int keysym, bool pump = true)
    {
        control.Focus();
        int code = XKeysymToKeycode(display, (IntPtr)keysym);
        // Press and release (KeyPress + 1) share keycode and time; pump false lets a caller inside
        // Application.Run send them without nesting DoEvents.
        Send(control.Handle, KeyPress, 0, 0, 0, 0, code, 0, pump);
        Send(control.Handle, KeyPress + 1, 0, 0, 0, 0, code, 0, pump);
    }

    void Show()
    {
        // Parking the pointer outside the form keeps showing from raising pointer events on the
        // controls; the log is cleared only after 300 ms of pumping.
        Cursor.Position = new Point(600, 450);
        form.Show();
        Pump(300);
        events.Clear();
    }

    /// <summary>Drops the moves a pointer warp raises (one or more) and tells where they were.</summary>
    string[] Moves()
    {
        // Distinct because one warp may log the same move more than once; afterwards events holds
        // only non-move entries.
        string[] moves = events.Where(e => e.StartsWith("MouseMove")).Distinct().ToArray();
        events.RemoveAll(e => e.StartsWith("MouseMove"));
        return moves;
    }

    /// <summary>(5, 6) of the text box's client area in its parent's client coordinates.</summary>
    string InText()
    {
        // Mapped through the screen, not by adding the text box's location, since its client
        // origin need not be its top-left corner.
        Point at = parent.PointToClient(text.PointToScreen(new Point(5, 6)));
        return at.X + "," + at.Y;
    }

    [Fact]
    public void MouseOnChildrenReachesEngineAsParentsInParentCoordinates()
    {
        // Label forwards every event, text only mouse ones, both logged as parent's in parent
        // coordinates.
        WTransparentEvents transparent = new WTransparentEvents(parent, new WUIControlEvent(engine, null));
        transparent.AddControl(label);
        transparent.AddControlToMouseEvent(text);
        Show();
        Mouse(label, 5, 6, 0);
        Assert.Equal(new[] { "MouseMove(0,0,15,16)" }, Moves());
        // X button 3 is logged as button 2.
        Click(label, 5, 6, 3);
        Click(text, 5, 6);
        Moves();
        Assert.Equal(new[] { "MouseDown(2,0,15,16)", "Click()", "MouseUp(2,0,15,16)", $"MouseDown(1,0,{InText()})", "Click()", $"MouseUp(1,0,{InText()})" }, events);
        events.Clear();
        // Four button events at one X time: the second press makes the double click.
        Mouse(label, 5, 6, 1, ButtonPress, ButtonRelease, ButtonPress, ButtonRelease);
        Assert.Contains("DblClick()", events);
        // Mouse only: keys on the text box stay its own.
        events.Clear();
        Key(text, 'a');
        Assert.Empty(events);
        // Disposed, the forwarders pass nothing on.
        transparent.Dispose();
        Click(label, 5, 6);
        Assert.Empty(events);
    }

    [Fact]
    public void KeysOnChildReachEngineAsParentsAndEnterIsAnInputKey()
    {
        WTransparentEvents transparent = new WTransparentEvents(parent, new WUIControlEvent(engine, null));
        // Only key events of text are forwarded here.
        transparent.AddControlToKeyEvent(text);
        Button accept = new Button();
        bool accepted = false;
        accept.Click += (sender, e) => accepted = true;
        parent.Controls.Add(accept);
        // An accept button would take a default Enter; accepted staying false shows that Enter
        // went to text as an input key.
        form.AcceptButton = accept;
        // Dialog keys are looked at only by a running message loop, so it takes the keys.
        System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 500 };
        close.Tick += (sender, e) => form.Close();
        EventHandler idle = null;
        // Removing itself first makes the handler send the keys once, on the running loop's first
        // idle, then start the timer that ends Run by closing the form.
        idle = (sender, e) =>
        {
            Application.Idle -= idle;
            Key(text, 'a', false);
            // Logged as KeyDown(13,0), KeyPress(13), KeyUp(13,0).
            Key(text, 0xff0d, false);
            close.Start();
        };
        Application.Idle += idle;
        Application.Run(form);
        close.Dispose();
        Assert.False(accepted);
        Assert.Equal(new[] { "KeyDown(65,0)", "KeyPress(97)", "KeyUp(65,0)", "KeyDown(13,0)", "KeyPress(13)", "KeyUp(13,0)" }, events);
    }

    [Fact]
    public void EventsAreAddedAndRemovedByEveryTypeGiven()
    {
        WTransparentEvents transparent = new WTransparentEvents(parent, new WUIControlEvent(engine, null));
        // A combined flag value must wire each event it names; the null control must leave the
        // others working.
        transparent.AddEvent(label, TransparentEventType.EVENT_MOUSEDOWN | TransparentEventType.EVENT_CLICK);
        transparent.AddEvent(text, TransparentEventType.EVENT_KEYPRESS | TransparentEventType.EVENT_KEYUP | TransparentEventType.EVENT_MOUSEUP);
        transparent.AddEvent(null, TransparentEventType.EVENT_CLICK);
        Show();
        Click(label, 5, 6);
        Click(text, 5, 6);
        Key(text, 'a');
        // Label shows no MouseUp and text no KeyDown or Click, so only flagged events pass.
        Assert.Equal(new[] { "MouseDown(1,0,15,16)", "Click()", $"MouseUp(1,0,{InText()})", "KeyPress(97)", "KeyUp(65,0)" }, events);
        transparent.RemoveEvent(label, TransparentEventType.EVENT_MOUSEDOWN | TransparentEventType.EVENT_CLICK);
        transparent.RemoveEvent(text, TransparentEventType.EVENT_KEYPRESS | TransparentEventType.EVENT_KEYUP | TransparentEventType.EVENT_MOUSEUP);
        events.Clear();
        Click(label, 5, 6);
        Click(text, 5, 6);
        Key(text, 'a');
        Assert.Empty(events);
    }

    [Fact]
    public void ToolTipShowsOnHoverOncePerEntryAndHides()
    {
        WTransparentMouseEvents mouse = new WTransparentMouseEvents(parent, new WUIControlEvent(engine, null));
        mouse.AddControl(label);
        FormToolTip.SetToolTipText(parent, "tip");
        List<Control> shown = new List<Control>();
        PopupEventHandler popup = (sender, e) => shown.Add(e.AssociatedControl);
        // m_pToolTip is reached through the type and shared, so the handler is removed in finally
        // to keep other tests from adding to shown.
        FormToolTip.m_pToolTip.Popup += popup;
        try
        {
            Show();
            Mouse(label, 5, 6, 0);
            // A second of pumping lets the hover delay pass.
            Pump(1000);
            Assert.True(mouse.ShowToolTip);
            Assert.Equal(new Control[] { parent }, shown);
            // A press on the child reaches the parent as WM_PARENTNOTIFY and hides the tip; a
            // hover before the pointer leaves the parent does not show it again.
            Click(label, 5, 6);
            Assert.False(mouse.ShowToolTip);
            Mouse(label, 8, 8, 0);
            Pump(1000);
            Assert.False(mouse.ShowToolTip);
            // Leaving the parent hides it and lets the next entry show it again.
            Mouse(form, 390, 290, 0);
            Assert.False(mouse.ShowToolTip);
            Mouse(label, 5, 6, 0);
            Pump(1000);
            Assert.True(mouse.ShowToolTip);
            Assert.Equal(2, shown.Count);
            // Hides the tip at once and keeps later hovers from showing it, so shown stays at 2.
            mouse.AllowToolTip = false;
            Assert.False(mouse.ShowToolTip);
            Mouse(form, 390, 290, 0);
            Mouse(label, 5, 6, 0);
            Pump(1000);
            Assert.False(mouse.ShowToolTip);
            Mouse(form, 390, 290, 0);
            Assert.Equal(2, shown.Count);
        }
        finally
        {
            FormToolTip.m_pToolTip.Popup -= popup;
        }
    }

    [Fact]
    public void FormRaisesActivateQueryCloseThatCancelsAndTerminate()
    {
        using FensaFen.Form shown = new FensaFen.Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 200, 200) };
        // initializeEvents needs a FensaFen.Form; the plain form throws InvalidCastException, as
        // asserted last.
        WFormEvent formEvent = new WFormEvent(engine, null);
        formEvent.initializeEvents(shown);
        Cursor.Position = new Point(600, 450);
        shown.Show();
        Pump(300);
        Assert.Equal(new[] { "Activate()" }, events);
        events.Clear();
        // With the veto set, Close logs QueryClose and the form stays visible.
        cancelClose = true;
        shown.Close();
        Pump();
        Assert.True(shown.Visible);
        cancelClose = false;
        shown.Close();
        Pump();
        // Both closes log the same reason; only the unvetoed one goes on to Terminate.
        Assert.Equal(new[] { "QueryClose(vbFormControlMenu)", "QueryClose(vbFormControlMenu)", "Terminate()" }, events);
        Assert.Throws<InvalidCastException>(() => formEvent.initializeEvents(form));
    }

    [Fact]
    public void ScrollReachesEngineAndChangeWaitsForTheThumb()
    {
        // A label at Top 1000 makes parent's content taller than its 200 pixels, so AutoScroll
        // gives it a vertical bar.
        parent.AutoScroll = true;
        parent.Controls.Add(new System.Windows.Forms.Label { Top = 1000 });
        new WScrollEvent(engine, null).initializeEvents(parent);
        VScrollBar bar = new VScrollBar { Bounds = new Rectangle(340, 20, 17, 200) };
        form.Controls.Add(bar);
        new WScrollEvent(engine, null).initializeEvents(bar);
        Show();
        // 8 pixels in from parent's right; press, drag to 60 and release give the first three
        // Scroll() and no mouse entries.
        int x = parent.ClientSize.Width - 8;
        Mouse(parent, x, 30, 1, ButtonPress);
        Mouse(parent, x, 60, 1, Motion);
        Mouse(parent, x, 60, 1, ButtonRelease);
        // The bar's thumb dragged: Scroll at each step, Change at none; a page below it: Change.
        Mouse(bar, 8, 25, 1, ButtonPress);
        Mouse(bar, 8, 60, 1, Motion);
        Mouse(bar, 8, 90, 1, Motion);
        Mouse(bar, 8, 90, 1, ButtonRelease);
        // A click at y 190, below the thumb, pages: Scroll, Change, Scroll between the bar's
        // MouseDown and MouseUp.
        Mouse(bar, 8, 190, 1, ButtonPress, ButtonRelease);
        Moves();
        Assert.Equal(new[] { "Scroll()", "Scroll()", "Scroll()", "MouseDown(1,0,8,25)", "Scroll()", "Scroll()", "Scroll()", "Scroll()", "MouseUp(1,0,8,90)",
            "MouseDown(1,0,8,190)", "Scroll()", "Change()", "Scroll()", "MouseUp(1,0,8,190)" }, events);
    }

    [Fact]
    public void DropDownListRaisesChangeOncePerChoice()
    {
        // 24 pixels tall, so (50,12) hits the closed box and (50,32) falls in the list dropped
        // below it, on its first item.
        ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(10, 240, 100, 24) };
        combo.Items.AddRange(new object[] { "a", "b", "c" });
        form.Controls.Add(combo);
        new WUIControlEvent(engine, null).initializeEvents(combo);
        Show();
        // By key, by SelectedIndex, then by mouse: open the list and click its first item.
        Key(combo, 0xff54);
        combo.SelectedIndex = 2;
        Click(combo, 50, 12);
        // Lets the list open before its item is clicked.
        Pump(300);
        Click(combo, 50, 32);
        Moves();
        Assert.Equal(0, combo.SelectedIndex);
        // Three choices give three Change(); the click that only opens the list gives none.
        Assert.Equal(new[] { "Change()", "KeyDown(40,0)", "KeyUp(40,0)", "Change()", "MouseDown(1,0,50,12)", "Click()", "MouseUp(1,0,50,12)", "Change()" }, events);
    }

    [Fact]
    public void DropControlWiresTheCommonEvents()
    {
        WDropControlEvent drop = new WDropControlEvent(engine, null);
        drop.initializeEvents(text);
        Show();
        // Move then two press/release pairs at one X time: the first pair gives Click, the second
        // DblClick instead; coordinates are text's own.
        Mouse(text, 5, 6, 1, Motion, ButtonPress, ButtonRelease, ButtonPress, ButtonRelease);
        Key(text, 'a');
        Assert.Equal(new[] { "MouseMove(0,0,5,6)" }, Moves());
        Assert.Equal(new[] { "MouseDown(1,0,5,6)", "Click()", "MouseUp(1,0,5,6)", "MouseDown(1,0,5,6)", "DblClick()", "MouseUp(1,0,5,6)", "KeyDown(65,0)", "KeyPress(97)", "Change()", "KeyUp(65,0)" }, events);
        // After Dispose, keys on text reach the engine no more.
        drop.Dispose();
        events.Clear();
        Key(text, 'b');
        Assert.Empty(events);
        Assert.Throws<InvalidCastException>(() => drop.initializeEvents(new object()));
    }

    [Fact]
    public void TransparentPanelPaintsAndPassEventControlIsTransparentToHitTests()
    {
        WPanel panel = new WPanel { BackStyle = 0, Bounds = new Rectangle(330, 10, 50, 50) };
        int paints = 0;
        panel.Paint += (sender, e) => paints++;
        form.Controls.Add(panel);
        Show();
        // Reset after Show so only the paint from Invalidate counts.
        paints = 0;
        panel.Invalidate();
        Pump(300);
        Assert.Equal(1, paints);
        PassProbe probe = new PassProbe(panel);
        // 0x84 is WM_NCHITTEST; -1 is HTTRANSPARENT, so hit tests pass through to what lies
        // beneath.
        Assert.Equal(new IntPtr(-1), probe.Send(0x84));
        probe.Dispose();
        // Disposing drops the pass control's own handle but leaves the panel's window alive.
        Assert.Equal(IntPtr.Zero, probe.Handle);
        Assert.True(panel.IsHandleCreated);
    }
}
