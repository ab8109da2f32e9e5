using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows;

namespace FensaFen
{
	public class WScrollEvent : WUIControlEvent
	{
		private ScrollEventType m_ScrollEventType;

		public unsafe WScrollEvent(ITalretecVBADispatch* pDispatch, WControl* pControl) : base(pDispatch, pControl)
		{
		}

		private void ReleaseResources()
		{
		}

		public override void initializeEvents(object pObject)
		{
			// Container controls and scroll bars get the scroll handler; every object still gets the
			// base event wiring.
			if (pObject is ContainerControl containerControl)
			{
				containerControl.Scroll += (sender, e) => m_ScrollEventType = e.Type;
				containerControl.Scroll += OnEvent_Scroll;
			}
			else if (pObject is ScrollBar scrollBar)
			{
				// Mono moves a dragged thumb's value before it raises ThumbTrack, so a press counts as
				// one until the bar says otherwise.
				scrollBar.MouseDown += (sender, e) => m_ScrollEventType = ScrollEventType.ThumbTrack;
				scrollBar.Scroll += (sender, e) => m_ScrollEventType = e.Type;
				scrollBar.Scroll += OnEvent_Scroll;
			}
			base.initializeEvents(pObject);
		}

		public override void OnEvent_Change(object sender, EventArgs e)
		{
			// Change notifications are dropped while the last scroll type is a thumb drag or thumb
			// positioning; every other scroll type passes through to the base handler.
			switch (m_ScrollEventType)
			{
			case ScrollEventType.ThumbPosition:
			case ScrollEventType.ThumbTrack:
				break;
			default:
				base.OnEvent_Change(sender, e);
				break;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally makes sure the base disposal still runs even if ReleaseResources
				// throws.
				try
				{
					ReleaseResources();
				}
				finally
				{
					base.Dispose(disposing: true);
				}
			}
			else
			{
				base.Dispose(disposing: false);
			}
		}
	}
}
