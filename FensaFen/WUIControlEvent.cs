using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FensaFen
{
	/// <summary>
	/// Raises a control's common events on the control's engine object, by the engine's event
	/// names and with its arguments.
	/// </summary>
	public class WUIControlEvent : IDisposable
	{
		protected unsafe ITalretecVBADispatch* m_pDispatch;
		protected unsafe WControl* m_pControl;

		public unsafe WUIControlEvent(ITalretecVBADispatch* pDispatch, WControl* pControl)
		{
			m_pDispatch = pDispatch;
			m_pControl = pControl;
		}

		public virtual void initializeEvents(object pObject)
		{
			// The direct cast throws InvalidCastException unless pObject is a Control.
			Control control = (Control)pObject;
			control.Click += OnEvent_Click;
			control.DoubleClick += OnEvent_DblClick;
			control.MouseDown += OnEvent_MouseDown;
			control.MouseUp += OnEvent_MouseUp;
			control.MouseMove += OnEvent_MouseMove;
			control.KeyDown += OnEvent_KeyDown;
			control.KeyUp += OnEvent_KeyUp;
			control.KeyPress += OnEvent_KeyPress;
			// Change only where the control has one: its edited text, its check or its value.
			switch (control)
			{
			case ComboBox comboBox when comboBox.DropDownStyle == ComboBoxStyle.DropDownList:
				comboBox.SelectedIndexChanged += OnEvent_Change;
				break;
			case TextBoxBase _:
			case ComboBox _:
				control.TextChanged += OnEvent_Change;
				break;
			case CheckBox checkBox:
				checkBox.CheckedChanged += OnEvent_Change;
				break;
			case RadioButton radioButton:
				radioButton.CheckedChanged += OnEvent_Change;
				break;
			case ScrollBar scrollBar:
				scrollBar.ValueChanged += OnEvent_Change;
				break;
			}
		}

		/// <summary>
		/// Once disposed, nothing more reaches the engine object.
		/// </summary>
		protected unsafe void RaiseEvent(string name, params object[] args)
		{
			if (m_pDispatch != null)
			{
				ITalretecVBADispatch.RaiseEvent(m_pDispatch, name, args);
			}
		}

		public void OnEvent_Click(object sender, EventArgs e)
		{
			RaiseEvent("Click");
		}

		public void OnEvent_DblClick(object sender, EventArgs e)
		{
			RaiseEvent("DblClick");
		}

		// Button and Shift as the engine counts them: MouseButtons Left, Right and Middle are 1, 2
		// and 4 shifted left by 20, Keys Shift, Control and Alt are 1, 2 and 4 shifted left by 16.
		public void OnEvent_MouseDown(object sender, MouseEventArgs e)
		{
			RaiseEvent("MouseDown", (int)e.Button >> 20, (int)Control.ModifierKeys >> 16, e.X, e.Y);
		}

		public void OnEvent_MouseUp(object sender, MouseEventArgs e)
		{
			RaiseEvent("MouseUp", (int)e.Button >> 20, (int)Control.ModifierKeys >> 16, e.X, e.Y);
		}

		public void OnEvent_MouseMove(object sender, MouseEventArgs e)
		{
			RaiseEvent("MouseMove", (int)e.Button >> 20, (int)Control.ModifierKeys >> 16, e.X, e.Y);
		}

		public void OnEvent_KeyDown(object sender, KeyEventArgs e)
		{
			RaiseEvent("KeyDown", (int)e.KeyCode, (int)e.Modifiers >> 16);
		}

		public void OnEvent_KeyUp(object sender, KeyEventArgs e)
		{
			RaiseEvent("KeyUp", (int)e.KeyCode, (int)e.Modifiers >> 16);
		}

		public void OnEvent_KeyPress(object sender, KeyPressEventArgs e)
		{
			RaiseEvent("KeyPress", (int)e.KeyChar);
		}

		public virtual void OnEvent_Change(object sender, EventArgs e)
		{
			RaiseEvent("Change");
		}

		public void OnEvent_Scroll(object sender, ScrollEventArgs e)
		{
			RaiseEvent("Scroll");
		}

		public void OnEvent_Activate(object sender, EventArgs e)
		{
			RaiseEvent("Activate");
		}

		public void OnEvent_Terminate(object sender, EventArgs e)
		{
			RaiseEvent("Terminate");
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				m_pDispatch = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
