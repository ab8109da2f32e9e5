namespace FensaFen
{
	/// <summary>
	/// A frame's events, and the base of a form's; adds nothing to the common control events.
	/// </summary>
	public class WOptionFrameEvent : WUIControlEvent
	{
		public unsafe WOptionFrameEvent(ITalretecVBADispatch* pDispatch, WControl* pControl)
			: base(pDispatch, pControl)
		{
		}
	}
}
