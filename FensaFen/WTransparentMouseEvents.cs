/*
 * Forwards mouse events from child controls to the handlers of a WUIControlEvent, sending the
 * parent as sender and positions in the parent's client coordinates. It also drives a hover
 * tooltip for the parent. The constructor binds the target handlers, and AddControl subscribes
 * each child to the relays and to the tooltip handlers. The three tooltip flags are shared by
 * those handlers: MouseHover shows the tooltip once, and MouseLeave hides it, re-arming it only
 * after the cursor leaves the parent's screen rectangle.
 */
using System; //EventArgs
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
namespace FensaFen
{
    public class WTransparentMouseEvents : WTransparentEventsBase
    {
        /// <summary>
        /// Handlers bound to the target object in the constructor and called directly by the relay
        /// methods below.
        /// </summary>
        MouseEventHandler MouseDown;
        MouseEventHandler MouseUp;
        MouseEventHandler MouseMove;
        EventHandler Click;
        EventHandler DoubleClick;

        /// <summary>
        /// Allow gates all tooltip handling, Show is true while the tooltip is up, and New permits
        /// the next hover to show it.
        /// </summary>
        bool m_bAllowToolTip;
        bool m_bShowToolTip;
        bool m_bNewToolTip;
        public WTransparentMouseEvents(Control pParent, WUIControlEvent pEvent) : base(pParent)
        {
            try
            {
                MouseDown = new MouseEventHandler(pEvent.OnEvent_MouseDown);
                MouseUp = new MouseEventHandler(pEvent.OnEvent_MouseUp);
                MouseMove = new MouseEventHandler(pEvent.OnEvent_MouseMove);
                Click = new EventHandler(pEvent.OnEvent_Click);
                DoubleClick = new EventHandler(pEvent.OnEvent_DblClick);

                // Both route to HideToolTip, so the tooltip closes when either of these fires.
                MouseActivate = new EventHandler(HideToolTip);
                ParentNotify = new EventHandler(HideToolTip);


                m_bShowToolTip = false;
                m_bNewToolTip = true;
                m_bAllowToolTip = true;

                // The parent's own enter, hover and leave events are wired only when its direct
                // base type is UserControl; a class two levels below UserControl fails this check.
                if (m_pParent.GetType().BaseType != typeof(UserControl))
                    return;

                m_pParent.MouseLeave += new EventHandler(OnEvent_MouseLeave);
                m_pParent.MouseHover += new EventHandler(OnEvent_MouseHover);
                m_pParent.MouseEnter += new EventHandler(OnEvent_MouseEnter);
            }
            catch
            {
                // Releases what the base set up, then rethrows the original exception to the
                // caller.
                Dispose(true);
                throw;
            }
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {

                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        public bool ShowToolTip
        {
            get
            {
                return m_bShowToolTip;
            }
        }
        public bool AllowToolTip
        {
            get
            {
                return m_bAllowToolTip;
            }
            set
            {
                // Hides before clearing the flag, because the tooltip handlers return early once
                // it is false and could not close a visible tooltip afterwards.
                if (value == false)
                    HideToolTip(null, null);

                m_bAllowToolTip = value;
            }
        }
        public override void AddControl(Control pControl)
        {
            // Every call adds another subscription, so adding the same control twice relays each
            // of its events twice.
            pControl.MouseDown += new MouseEventHandler(OnEvent_MouseDown);
            pControl.MouseUp += new MouseEventHandler(OnEvent_MouseUp);
            pControl.MouseMove += new MouseEventHandler(OnEvent_MouseMove);
            pControl.Click += new EventHandler(OnEvent_Click);
            pControl.DoubleClick += new EventHandler(OnEvent_DblClick);

            pControl.MouseLeave += new EventHandler(OnEvent_MouseLeave);
            pControl.MouseHover += new EventHandler(OnEvent_MouseHover);
            pControl.MouseEnter += new EventHandler(OnEvent_MouseEnter);
        }
        public void OnEvent_Click(object sender, EventArgs e)
        {
            Control pParent = m_pParent;
            if (pParent == null) { return; }
            // The target sees the parent as sender, not the child that was clicked.
            Click(pParent, e);
        }
        public void OnEvent_DblClick(object sender, EventArgs e)
        {
            Control pParent = m_pParent;
            if (pParent == null) { return; }
            DoubleClick(pParent, e);
        }
        public void OnEvent_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_pParent == null) 
                return;

            // Converts through screen coordinates. For example, a child at (10,20) inside a
            // borderless parent, clicked at (5,5), reports (15,25).
            Point pointScreen = ((Control)sender).PointToScreen(e.Location);
            Point pointClient = m_pParent.PointToClient(pointScreen);
            MouseDown(m_pParent, new MouseEventArgs(e.Button, e.Clicks, pointClient.X, pointClient.Y, e.Delta));
        }
        public void OnEvent_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_pParent == null) return;

            Point pointScreen = ((Control)sender).PointToScreen(e.Location);
            Point pointClient = m_pParent.PointToClient(pointScreen);
            MouseUp(m_pParent, new MouseEventArgs(e.Button, e.Clicks, pointClient.X, pointClient.Y, e.Delta));
        }
        public void OnEvent_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_pParent == null)
                return;


            Point pointScreen = ((Control)sender).PointToScreen(e.Location);
            Point pointClient = m_pParent.PointToClient(pointScreen);           

            MouseMove(m_pParent, new MouseEventArgs(e.Button, e.Clicks, pointClient.X, pointClient.Y, e.Delta));
        }
        public void OnEvent_MouseLeave(object sender, EventArgs e)
        {
            // Nothing happens when tooltips are disabled or there is no parent.
            if (m_bAllowToolTip == false || m_pParent == null) return;


            Point Cursorpos = Cursor.Position;
            Control hUsecontrol, hParent, startpanel;

            Point rP;
            Rectangle rectPanel = m_pParent.ClientRectangle;
            Rectangle Inflag = m_pParent.RectangleToScreen(rectPanel);

            startpanel = m_pParent;
            hUsecontrol = startpanel;

            // When a child raised the event, find the control under the cursor in that child's
            // parent. That control decides whether leaving the sender really means leaving.
            if (sender.Equals(startpanel) == false)
            {
                if (((Control)sender).Parent != null)
                {
                    hParent = ((Control)sender).Parent;
                    if (sender.Equals(m_pParent))
                    {
                        hParent = m_pParent;
                    }

                    rP = hParent.PointToClient(Cursorpos);

                    hUsecontrol = hParent.GetChildAtPoint(rP);
                }
                else
                {
                    if (startpanel.Dock == DockStyle.Fill)
                        hUsecontrol = m_pParent;
                }
            }



            // If the cursor is still inside the parent, hide only when the sender is the control
            // under the cursor, and leave New false so hovering elsewhere inside does not reshow.
            // Leaving the parent entirely hides the tooltip and re-arms it.
            if (Inflag.Contains(Cursorpos) && hUsecontrol != null)
            {
                if (sender.Equals(hUsecontrol))
                {
                    HideToolTip(null, null);
                }
            }
            else
            {
                HideToolTip(null, null);
                m_bNewToolTip = true;
            }
        }
        public void OnEvent_MouseHover(object sender, EventArgs e)
        {
            // Shows at most once per visit: New stays false until a leave outside the parent's
            // rectangle sets it again.
            if (m_bAllowToolTip == false || m_pParent == null || m_bShowToolTip || m_bNewToolTip == false) return;

            Point cursorpoint = Cursor.Position;
            Rectangle rect = m_pParent.ClientRectangle;
            Rectangle inflag = m_pParent.RectangleToScreen(rect);
            // Checks the real cursor position, so a hover raised after the cursor has left the
            // parent's area shows nothing.
            if (inflag.Contains(cursorpoint))
            {
                FormToolTip.ShowToolTip(m_pParent);

                m_bShowToolTip = true;
                m_bNewToolTip = false;
            }
        }
        public void OnEvent_MouseEnter(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Also used as an EventHandler; the arguments are ignored, which lets callers pass null
        /// for both.
        /// </summary>
        private void HideToolTip(object sender, EventArgs e)
        {
            FormToolTip.Hide(m_pParent);
            m_bShowToolTip = false;
        }
    }
}
