using System;

namespace FensaFen
{
	/// <summary>
	/// The child events WTransparentEvents.AddEvent and RemoveEvent pass on to the parent.
	/// </summary>
	[Flags]
	public enum TransparentEventType
	{
		EVENT_KEYDOWN = 1,
		EVENT_KEYPRESS = 2,
		EVENT_KEYUP = 4,
		EVENT_MOUSEDOWN = 8,
		EVENT_MOUSEMOVE = 0x10,
		EVENT_MOUSEUP = 0x20,
		EVENT_CLICK = 0x40,
		EVENT_DBLCLICK = 0x80
	}
}
