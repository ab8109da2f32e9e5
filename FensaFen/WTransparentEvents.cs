/*
 * Combines a mouse forwarder and a key forwarder, both built over the same parent control and
 * WUIControlEvent sink, so input on child controls is redirected to the parent. Children are
 * registered for both kinds through AddControl or AddControls, or for one kind through the
 * ToMouseEvent and ToKeyEvent variants. AddEvent and RemoveEvent attach or detach single events
 * picked by TransparentEventType flags, and route them to the same forwarder handlers. Dispose
 * releases both forwarders, and AllowToolTip passes through to the mouse one.
 */
using System; //EventArgs
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
namespace FensaFen
{
    /// <summary>
    /// Pairs one mouse forwarder and one key forwarder for the same parent and event sink. The
    /// AddControl methods decide which children feed each of them.
    /// </summary>
    public class WTransparentEvents : ITransparentEvents, IDisposable
    {
        WTransparentMouseEvents m_pMouseEvents;
        WTransparentKeyEvents m_pKeyEvents;
        /// <summary>
        /// Both parts take the same parent. pEvent must be non-null, or the mouse part's
        /// constructor throws.
        /// </summary>
        public WTransparentEvents(Control pParent, WUIControlEvent pEvent)
        {
            // The mouse part is built first, so when it throws, the key part is never created and
            // the exception leaves this constructor.
            m_pMouseEvents = new WTransparentMouseEvents(pParent, pEvent);
            m_pKeyEvents = new WTransparentKeyEvents(pParent, pEvent);
        }
        /// <summary>
        /// Only the disposing path releases anything, and a call with false leaves both parts
        /// alone.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Each part is released through its IDisposable interface because its
                // Dispose(bool) is protected, and the null checks skip a part that is not set.
                IDisposable pDisposeMouseEvents = m_pMouseEvents;
                if (pDisposeMouseEvents != null)
                    pDisposeMouseEvents.Dispose();


                IDisposable pDisposeKeyEvents = m_pKeyEvents;
                if (pDisposeKeyEvents != null)
                    pDisposeKeyEvents.Dispose();
            }
        }
        /// <summary>
        /// Tooltip state lives only in the mouse part. This property just passes through to it.
        /// </summary>
        public bool AllowToolTip
        {
            get
            {
                return m_pMouseEvents.AllowToolTip;
            }
            set
            {
                m_pMouseEvents.AllowToolTip = value;
            }
        }
        /// <summary>
        /// Registering the same control twice subscribes twice, and each event is then forwarded
        /// twice.
        /// </summary>
        public virtual void AddControl(Control pControl)
        {
            // A null control throws from the mouse part before the key part subscribes anything.
            m_pMouseEvents.AddControl(pControl);
            m_pKeyEvents.AddControl(pControl);
        }
        /// <summary>
        /// The same array is handed to both parts, mouse first.
        /// </summary>
        public virtual void AddControls(params Control[] pControls)
        {
            m_pMouseEvents.AddControls(pControls);
            m_pKeyEvents.AddControls(pControls);
        }

        /// <summary>
        /// Controls registered only here forward mouse input and drive the tooltip, but their key
        /// events are not forwarded.
        /// </summary>
        public virtual void AddControlToMouseEvent(params Control[] pControls)
        {
            m_pMouseEvents.AddControls(pControls);
        }
        public virtual void AddControlToMouseEvent(Control pControl)
        {
            m_pMouseEvents.AddControl(pControl);
        }
        public virtual void AddControlToKeyEvent(params Control[] pControls)
        {
            m_pKeyEvents.AddControls(pControls);
        }
        public virtual void AddControlToKeyEvent(Control pControl)
        {
            m_pKeyEvents.AddControl(pControl);
        }

        //delete
        public virtual void RemoveEvent(Control pControl, TransparentEventType Types)
        {
            if (pControl != null)
            {
                // Flags are tested bitwise, so Types may combine several, and for example
                // EVENT_KEYUP | EVENT_CLICK detaches two handlers and touches nothing else.
                if ((Types & TransparentEventType.EVENT_KEYDOWN) != 0)
                {
                    pControl.KeyDown -= new KeyEventHandler(m_pKeyEvents.OnEvent_KeyDown);
                }
                if ((Types & TransparentEventType.EVENT_KEYPRESS) != 0)
                {
                    pControl.KeyPress -= new KeyPressEventHandler(m_pKeyEvents.OnEvent_KeyPress);
                }
                if ((Types & TransparentEventType.EVENT_KEYUP) != 0)
                {
                    pControl.KeyUp -= new KeyEventHandler(m_pKeyEvents.OnEvent_KeyUp);
                }


                if ((Types & TransparentEventType.EVENT_MOUSEDOWN) != 0)
                {
                    pControl.MouseDown -= new MouseEventHandler(m_pMouseEvents.OnEvent_MouseDown);
                }
                if ((Types & TransparentEventType.EVENT_MOUSEMOVE) != 0)
                {
                    pControl.MouseMove -= new MouseEventHandler(m_pMouseEvents.OnEvent_MouseMove);
                }
                if ((Types & TransparentEventType.EVENT_MOUSEUP) != 0)
                {
                    pControl.MouseUp -= new MouseEventHandler(m_pMouseEvents.OnEvent_MouseUp);
                }
                if ((Types & TransparentEventType.EVENT_CLICK) != 0)
                {
                    pControl.Click -= new EventHandler(m_pMouseEvents.OnEvent_Click);
                }
                if ((Types & TransparentEventType.EVENT_DBLCLICK) != 0)
                {
                    pControl.DoubleClick -= new EventHandler(m_pMouseEvents.OnEvent_DblClick);
                }
            }
        }

        /// <summary>
        /// Unlike AddControl, only the flagged events are attached, and no tooltip or
        /// PreviewKeyDown handlers are added, so Enter is not marked as an input key for controls
        /// attached this way.
        /// </summary>
        public virtual void AddEvent(Control pControl, TransparentEventType Types)
        {
            // A null control is ignored rather than rejected.
            if (pControl != null)
            {
                if ((Types & TransparentEventType.EVENT_KEYDOWN) != 0)
                {
                    // Each subscription forwards through the shared forwarders, so events reach
                    // the same parent and sink as controls added through AddControl.
                    pControl.KeyDown += new KeyEventHandler(m_pKeyEvents.OnEvent_KeyDown);
                }
                if ((Types & TransparentEventType.EVENT_KEYPRESS) != 0)
                {
                    pControl.KeyPress += new KeyPressEventHandler(m_pKeyEvents.OnEvent_KeyPress);
                }
                if ((Types & TransparentEventType.EVENT_KEYUP) != 0)
                {
                    pControl.KeyUp += new KeyEventHandler(m_pKeyEvents.OnEvent_KeyUp);
                }


                // Mouse events go to the mouse part, which rewrites positions into the parent's
                // client coordinates before it calls the sink.
                if ((Types & TransparentEventType.EVENT_MOUSEDOWN) != 0)
                {
                    pControl.MouseDown += new MouseEventHandler(m_pMouseEvents.OnEvent_MouseDown);
                }
                if ((Types & TransparentEventType.EVENT_MOUSEMOVE) != 0)
                {
                    pControl.MouseMove += new MouseEventHandler(m_pMouseEvents.OnEvent_MouseMove);
                }
                if ((Types & TransparentEventType.EVENT_MOUSEUP) != 0)
                {
                    pControl.MouseUp += new MouseEventHandler(m_pMouseEvents.OnEvent_MouseUp);
                }
                if ((Types & TransparentEventType.EVENT_CLICK) != 0)
                {
                    pControl.Click += new EventHandler(m_pMouseEvents.OnEvent_Click);
                }
                if ((Types & TransparentEventType.EVENT_DBLCLICK) != 0)
                {
                    pControl.DoubleClick += new EventHandler(m_pMouseEvents.OnEvent_DblClick);
                }
            }
        }
        /// <summary>
        /// Releases both parts through Dispose(true), and SuppressFinalize then keeps the runtime
        /// from finalizing this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
