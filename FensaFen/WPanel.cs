/*
 * Panel that supports a transparent back colour; while BackStyle is 0, it calls RedrawWindow on
 * message 15 before normal handling.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;

namespace FensaFen
{
	public class WPanel : Panel
	{
		private int m_BackStyle;

		public WPanel()
		{
			bool flag = false;
			try
			{
				SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
				// Defaulting to 1 keeps the redraw path off.
				m_BackStyle = 1;
				flag = true;
			}
			finally
			{
				// If SetStyle throws, the half-built panel is disposed before the exception
				// propagates.
				if (!flag)
				{
					Dispose(true);
				}
			}
		}

		public int BackStyle
		{
			get
			{
				return m_BackStyle;
			}
			set
			{
				m_BackStyle = value;
			}
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override unsafe void WndProc(ref Message m)
		{
			if (m.Msg == 15 && m_BackStyle == 0)
			{
				Module1.RedrawWindow(Handle.ToInt32(), 0, 0, 132u);
			}
			base.WndProc(ref m);
		}
	}
}
