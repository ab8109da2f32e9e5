/*
 * Forwards a Windows Forms window's events as script-style events: Shown is raised as Activate,
 * HandleDestroyed as Terminate, and FormClosing as QueryClose. Handlers of QueryClose can keep the
 * window open. initializeEvents must receive a Form, because it casts without checking, and it
 * hooks these three events before the base class wires its own.
 */
using System;
using System.Windows.Forms;

namespace FensaFen
{
    public class WFormEvent : WOptionFrameEvent
    {
        public unsafe WFormEvent(ITalretecVBADispatch* pDispatch, WControl* pControl)
            : base(pDispatch, pControl)
        {
        }

        private void ReleaseResources()
        {
        }

        public override void initializeEvents(object pObject)
        {
            Form form = (Form)pObject;
            form.Shown += OnEvent_Activate;
            form.HandleDestroyed += OnEvent_Terminate;
            form.FormClosing += OnEvent_QueryClose;
            base.initializeEvents(pObject);
        }

        /// <summary>
        /// Args start from the incoming e.Cancel, so a close already cancelled stays cancelled
        /// unless a handler clears it. Example: the user clicking the close box gives UserClosing,
        /// which maps to vbFormControlMenu (0), while ApplicationExitCall or any other unlisted
        /// reason falls to vbFormCode (1).
        /// </summary>
        private void OnEvent_QueryClose(object sender, FormClosingEventArgs e)
        {
            // The form stays open when the engine sets Cancel.
            QueryCloseArgs args = new QueryCloseArgs(e.Cancel, e.CloseReason switch
            {
                CloseReason.UserClosing => QueryCloseArgs.CloseMode.vbFormControlMenu,
                CloseReason.WindowsShutDown => QueryCloseArgs.CloseMode.vbAppWindows,
                CloseReason.TaskManagerClosing => QueryCloseArgs.CloseMode.vbAppTaskManager,
                _ => QueryCloseArgs.CloseMode.vbFormCode
            });
            RaiseEvent("QueryClose", args);
            e.Cancel = args.Cancel;
        }

        /// <summary>
        /// The finally block makes base.Dispose run even if ReleaseResources throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        public class QueryCloseArgs : EventArgs
        {
            public enum CloseMode
            {
                vbFormControlMenu = 0,
                vbFormCode = 1,
                vbAppWindows = 2,
                vbAppTaskManager = 3
            }

            private bool m_Cancel;
            private CloseMode m_CloseMode;

            public QueryCloseArgs(bool cancel, CloseMode closeMode)
            {
                m_Cancel = cancel;
                m_CloseMode = closeMode;
            }

            /// <summary>
            /// Cancel is the only value a handler can change; the close mode is fixed when the args
            /// are built.
            /// </summary>
            public bool Cancel
            {
                get => m_Cancel;
                set => m_Cancel = value;
            }

            public CloseMode CloseReason => m_CloseMode;
        }
    }
}
