using System.Windows.Forms;
using TalretecVBA;

namespace FensaFen;

/// <summary>
/// The engine's ListBox: a details view, one row selected at a time, whose list is an engine array.
/// </summary>
public class ListBox : ListView
{
	private ListViewDataSourceBase m_pSource;

	// Made on first use: a view in virtual mode asks the array for its rows instead of copying them.
	private ListViewDataSourceBase Source => m_pSource ??= VirtualMode ? new ListViewVirtualModeDataSource(this) : new ListViewDataSource(this);

	/// <summary>
	/// The bound array.
	/// </summary>
	public unsafe tagSAFEARRAY* DataSource
	{
		get
		{
			return (m_pSource != null) ? m_pSource.DataSource : null;
		}
		set
		{
			Source.DataSource = value;
		}
	}

	public unsafe tagSAFEARRAY* ListData { get => Source.ListData; set => Source.ListData = value; }

	public unsafe tagSAFEARRAY* ColumnData { get => Source.ColumnData; set => Source.ColumnData = value; }

	public unsafe void AddItem(uint index, ushort* text) => Source.AddItem(index, text);

	public unsafe void RemoveItem(uint index) => Source.RemoveItem(index);

	public unsafe void PutItem(uint row, uint col, ushort* text) => Source.PutItem(row, col, text);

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
			Module1.VariantCopy(result, SafeArray.Element(data, (uint)SelectedIndices[0], (uint)(column - 1)));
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
