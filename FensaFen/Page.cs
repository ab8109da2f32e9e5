using System.Windows.Forms;

namespace FensaFen;

/// <summary>
/// A MultiPage's page.
/// </summary>
public class Page : TabPage
{
	/// <summary>
	/// The page's accelerator key, kept as the engine sets it.
	/// </summary>
	public string Accelerator { get; set; }

	public void setToolTipText(string text)
	{
		ToolTipText = text;
	}
}
