/*
 * Event binding for a drop control that only forwards construction and initializeEvents to
 * WUIControlEvent.
 */
using System.Windows.Forms;

namespace FensaFen
{
	public class WDropControlEvent : WUIControlEvent
	{
		public unsafe WDropControlEvent(ITalretecVBADispatch* pDispatch, WControl* pControl)
			: base(pDispatch, pControl)
		{
		}

		public override void initializeEvents(object pObject)
		{
			base.initializeEvents(pObject);
		}
	}
}
