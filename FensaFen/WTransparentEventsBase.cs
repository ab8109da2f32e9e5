using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace FensaFen
{
	/// <summary>
	/// Base of the forwarders that pass input on child controls on to their parent. It watches
	/// the parent's window and raises MouseActivate and ParentNotify when the parent gets
	/// WM_MOUSEACTIVATE or WM_PARENTNOTIFY (sent to it when a child is pressed).
	/// </summary>
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public abstract class WTransparentEventsBase : IDisposable
	{
		protected Control m_pParent;
		protected EventHandler MouseActivate;
		protected EventHandler ParentNotify;
		private ParentWindow m_pParentWindow;

		public WTransparentEventsBase(Control pParent)
		{
			m_pParent = pParent;
			m_pParentWindow = new ParentWindow(this);
			// A window made later, or made again, is watched when it is made.
			pParent.HandleCreated += OnParent_HandleCreated;
			if (pParent.IsHandleCreated)
			{
				m_pParentWindow.AssignHandle(pParent.Handle);
			}
		}

		private void OnParent_HandleCreated(object sender, EventArgs e)
		{
			m_pParentWindow.ReleaseHandle();
			m_pParentWindow.AssignHandle(m_pParent.Handle);
		}

		public abstract void AddControl(Control pControl);

		public void AddControls(params Control[] pControls)
		{
			foreach (Control pControl in pControls)
			{
				AddControl(pControl);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Without a parent the forwarders pass nothing on.
			if (disposing && m_pParent != null)
			{
				m_pParent.HandleCreated -= OnParent_HandleCreated;
				m_pParentWindow.ReleaseHandle();
				m_pParent = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private class ParentWindow : NativeWindow
		{
			private readonly WTransparentEventsBase m_pOwner;

			public ParentWindow(WTransparentEventsBase pOwner)
			{
				m_pOwner = pOwner;
			}

			protected override void WndProc(ref Message m)
			{
				// 0x21 is WM_MOUSEACTIVATE, 0x210 WM_PARENTNOTIFY.
				if (m.Msg == 0x21)
				{
					m_pOwner.MouseActivate?.Invoke(m_pOwner.m_pParent, EventArgs.Empty);
				}
				else if (m.Msg == 0x210)
				{
					m_pOwner.ParentNotify?.Invoke(m_pOwner.m_pParent, EventArgs.Empty);
				}
				base.WndProc(ref m);
			}
		}
	}
}
