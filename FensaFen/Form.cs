using System.Drawing;

namespace FensaFen;

/// <summary>
/// The engine's user form. The scroll members are in pixels; Module1 converts from points.
/// </summary>
public class Form : System.Windows.Forms.Form
{
	public int ScrollHeight
	{
		get
		{
			return AutoScrollMinSize.Height;
		}
		set
		{
			AutoScroll = true;
			AutoScrollMinSize = new Size(AutoScrollMinSize.Width, value);
		}
	}

	public int ScrollWidth
	{
		get
		{
			return AutoScrollMinSize.Width;
		}
		set
		{
			AutoScroll = true;
			AutoScrollMinSize = new Size(value, AutoScrollMinSize.Height);
		}
	}

	// AutoScrollPosition reads back negated; it is set with positive values.
	public int ScrollTop
	{
		get
		{
			return -AutoScrollPosition.Y;
		}
		set
		{
			AutoScrollPosition = new Point(ScrollLeft, value);
		}
	}

	public int ScrollLeft
	{
		get
		{
			return -AutoScrollPosition.X;
		}
		set
		{
			AutoScrollPosition = new Point(value, ScrollTop);
		}
	}

	public void HideForm()
	{
		Hide();
	}
}
