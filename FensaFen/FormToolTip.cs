using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FensaFen
{
	/// <summary>
	/// Shows a control's tip text (its ControlTipText) at the pointer; one tooltip serves all
	/// controls.
	/// </summary>
	public static class FormToolTip
	{
		private static readonly ConditionalWeakTable<Control, string> m_Texts = new ConditionalWeakTable<Control, string>();
		internal static readonly ToolTip m_pToolTip = new ToolTip();

		public static void SetToolTipText(Control control, string text)
		{
			m_Texts.Remove(control);
			m_Texts.Add(control, text);
		}

		public static void ShowToolTip(Control control)
		{
			// A control without tip text shows nothing.
			if (!m_Texts.TryGetValue(control, out string text) || text.Length == 0)
			{
				return;
			}
			// Placed below the pointer, so the tip does not lie under it.
			Point point = control.PointToClient(Cursor.Position);
			m_pToolTip.Show(text, control, point.X, point.Y + SystemInformation.CursorSize.Height);
		}

		public static void Hide(Control control)
		{
			m_pToolTip.Hide(control);
		}
	}
}
