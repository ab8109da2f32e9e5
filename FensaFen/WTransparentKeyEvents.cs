/*
 * Forwards key input from registered child controls to the parent, where each handler swaps the
 * sender for the parent and calls the matching WUIControlEvent method bound at construction,
 * passing on the original event args. AddControl also hooks PreviewKeyDown so that Enter is raised
 * as KeyDown. When the parent reference is null, events are dropped without any error.
 */
using System; //EventArgs
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
namespace FensaFen
{
    /// <summary>
    /// Declarative demand: code using this class must run with full trust.
    /// </summary>
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
    public class WTransparentKeyEvents : WTransparentEventsBase
    {

        /// <summary>
        /// Bound once in the constructor to the sink's methods, and the handlers below call them
        /// without a null check.
        /// </summary>
        KeyEventHandler KeyDown;
        KeyEventHandler KeyUp;
        KeyPressEventHandler KeyPress;
        /// <summary>
        /// The base constructor runs first and sets the parent. A null pEvent throws while binding,
        /// and the base is released before the exception is rethrown.
        /// </summary>
        public WTransparentKeyEvents(Control pParent, WUIControlEvent pEvent) : base(pParent)
        {
            try
            {
                KeyDown = new KeyEventHandler(pEvent.OnEvent_KeyDown);
                KeyUp = new KeyEventHandler(pEvent.OnEvent_KeyUp);
                KeyPress = new KeyPressEventHandler(pEvent.OnEvent_KeyPress);
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
        /// <summary>
        /// No state of its own needs releasing, so both paths pass the same flag on to the base.
        /// </summary>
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
        /// <summary>
        /// A null control throws at the first subscription, and registering a control twice
        /// forwards each of its events twice.
        /// </summary>
        public override void AddControl(Control pControl)
        {
            pControl.KeyDown += new KeyEventHandler(OnEvent_KeyDown);
            pControl.KeyUp += new KeyEventHandler(OnEvent_KeyUp);
            pControl.KeyPress += new KeyPressEventHandler(OnEvent_KeyPress);
            pControl.PreviewKeyDown += new PreviewKeyDownEventHandler(OnEvent_PreviewKeyDown);
        }

        public void OnEvent_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The same args object reaches the sink, so a Handled flag that the sink sets is seen
            // by the child.
            Control pParent = m_pParent;
            if (pParent == null) { return; }
            KeyPress(pParent, e);
        }
        public void OnEvent_KeyUp(object sender, KeyEventArgs e)
        {
            Control pParent = m_pParent;
            if (pParent == null) { return; }
            KeyUp(pParent, e);
        }
        public void OnEvent_KeyDown(object sender, KeyEventArgs e)
        {
            Control pParent = m_pParent;
            if (pParent == null) { return; }
            KeyDown(pParent, e);
        }

        public void OnEvent_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marking Enter as an input key stops it from being processed as a dialog key. The
            // child then raises KeyDown for Enter, which is forwarded like any other key.
            if (e.KeyCode == Keys.Return)
            {
                e.IsInputKey = true;
            }
        }

    }

}
