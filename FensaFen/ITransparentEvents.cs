using System.Windows.Forms;

namespace FensaFen
{
	/// <summary>
	/// Passes input on registered child controls on to their parent as the parent's own.
	/// </summary>
	public interface ITransparentEvents
	{
		bool AllowToolTip { get; set; }

		void AddControl(Control pControl);

		void AddControls(params Control[] pControls);

		void AddControlToMouseEvent(params Control[] pControls);

		void AddControlToMouseEvent(Control pControl);

		void AddControlToKeyEvent(params Control[] pControls);

		void AddControlToKeyEvent(Control pControl);

		void RemoveEvent(Control pControl, TransparentEventType Types);

		void AddEvent(Control pControl, TransparentEventType Types);
	}
}
