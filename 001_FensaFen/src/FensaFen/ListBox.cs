using System.Windows.Forms;
using TalretecVBA;

namespace FensaFen;

/// <summary>
/// The engine's ListBox: a details view, one row selected at a time, whose list is an engine array.
/// </summary>
public class ListBox : ListView
{
	private ListViewDataSourceBase m_pSource;

	/// <summary>
	/// The bound array; a view in virtual mode asks the array for its rows instead of copying them.
	/// </summary>
	internal unsafe tagSAFEARRAY* DataSource
	{
		get
		{
			return (m_pSource != null) ? m_pSource.DataSource : null;
		}
		set
		{
			if (m_pSource == null)
			{
				m_pSource = VirtualMode ? new ListViewVirtualModeDataSource(this) : new ListViewDataSource(this);
			}
			m_pSource.DataSource = value;
		}
	}

	/// <summary>
	/// The column GetValue reads, counted from 1.
	/// </summary>
	public int BoundColumn { get; set; } = 1;

	/// <summary>
	/// Whether the header row shows.
	/// </summary>
	public bool ColumnHeads
	{
		get
		{
			return HeaderStyle != ColumnHeaderStyle.None;
		}
		set
		{
			HeaderStyle = value ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None;
		}
	}

	public ListBox()
	{
		View = View.Details;
		FullRowSelect = true;
		MultiSelect = false;
		HeaderStyle = ColumnHeaderStyle.None;
	}

	/// <summary>
	/// Copies the selected row's cell in column (from 1) into result; with no selection, or a column
	/// outside the list, result is left as it is.
	/// </summary>
	public unsafe void GetValue(int column, tagTVariant* result)
	{
		tagSAFEARRAY* data = DataSource;
		if (data != null && *(int*)((nint)data + 12) != 0 && SelectedIndices.Count > 0 && column >= 1 && column <= SafeArray.Columns(data))
		{
			Module1.kuo(result, SafeArray.Element(data, (uint)SelectedIndices[0], (uint)(column - 1)));
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && m_pSource != null)
		{
			m_pSource.Dispose();
		}
		base.Dispose(disposing);
	}
}
