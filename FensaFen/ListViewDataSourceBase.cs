using System;
using System.Windows.Forms;
using TalretecVBA;

namespace FensaFen;

/// <summary>
/// Binds a ListView to an engine array of VARIANTs: a one-dimensional array is a list of rows, a
/// two-dimensional one a list of rows and columns (element (row, col) at row + col * rows).
/// </summary>
internal abstract class ListViewDataSourceBase : IDisposable
{
	protected unsafe tagSAFEARRAY* m_pDataSource;

	// The transposed copy (column, row) that ColumnData hands out; built on first read.
	protected unsafe tagSAFEARRAY* m_pColumns;

	protected ListView m_pListView;

	public Action ColumnChanged;

	public abstract unsafe tagSAFEARRAY* DataSource { get; set; }

	public virtual unsafe tagSAFEARRAY* ColumnData
	{
		get
		{
			if (m_pColumns == null && m_pDataSource != null && *(int*)((nint)m_pDataSource + 12) != 0)
			{
				m_pColumns = _Transpose(m_pDataSource);
			}
			return m_pColumns;
		}
		set
		{
			// The caller keeps its array; the list holds a transposed copy.
			ClearDataSource();
			m_pDataSource = _Transpose(value);
		}
	}

	public virtual unsafe tagSAFEARRAY* ListData
	{
		get
		{
			return m_pDataSource;
		}
		set
		{
			if (m_pDataSource != value)
			{
				ClearDataSource();
				m_pDataSource = value;
			}
		}
	}

	public ListViewDataSourceBase(ListView pParent)
	{
		m_pListView = pParent;
		m_pListView.RetrieveVirtualItem += _RetrieveVirtualItem;
	}

	/// <summary>
	/// Inserts a row holding text in column 0; with no array yet a one-dimensional one is made, and
	/// the view gets its one column. An index past the last row changes nothing.
	/// </summary>
	public virtual unsafe void AddItem(uint index, ushort* text)
	{
		if (m_pDataSource == null)
		{
			m_pDataSource = (tagSAFEARRAY*)SafeArray.Create(0u);
			ColumnChanging(1);
		}
		if (index <= SafeArray.Rows(m_pDataSource))
		{
			SafeArray.InsertRow(m_pDataSource, index);
			_SetText(SafeArray.Element(m_pDataSource, index, 0u), text);
			ClearColumnsCover();
		}
	}

	public virtual unsafe void RemoveItem(uint index)
	{
		if (m_pDataSource != null && index < SafeArray.Rows(m_pDataSource))
		{
			SafeArray.RemoveRow(m_pDataSource, index);
			ClearColumnsCover();
		}
	}

	public virtual unsafe void PutItem(uint row, uint col, ushort* text)
	{
		if (m_pDataSource != null && row < SafeArray.Rows(m_pDataSource) && col < SafeArray.Columns(m_pDataSource))
		{
			_SetText(SafeArray.Element(m_pDataSource, row, col), text);
			ClearColumnsCover();
			if (!m_pListView.VirtualMode && m_pListView.Items.Count > (int)row)
			{
				m_pListView.Items[(int)row] = _Item(row);
			}
		}
	}

	/// <summary>
	/// Releases the bound array and what covers it.
	/// </summary>
	protected abstract void ClearDataSource();

	/// <summary>
	/// Empties the view over the data; a virtual view asks for no rows until it is sized again.
	/// </summary>
	protected void ClearDataSourceCover()
	{
		if (m_pListView.VirtualMode)
		{
			m_pListView.VirtualListSize = 0;
		}
		else
		{
			m_pListView.Items.Clear();
		}
	}

	protected unsafe void ClearColumnsCover()
	{
		if (m_pColumns != null)
		{
			Module1.SafeArrayDestroy(m_pColumns);
			m_pColumns = null;
		}
	}

	/// <summary>
	/// Gives the view count columns; a negative count leaves none.
	/// </summary>
	protected void ColumnChanging(int count)
	{
		m_pListView.Columns.Clear();
		for (int i = 0; i < count; i++)
		{
			m_pListView.Columns.Add("");
		}
	}

	protected unsafe void _LoadListData()
	{
		m_pListView.Items.Clear();
		if (m_pDataSource != null && *(int*)((nint)m_pDataSource + 12) != 0)
		{
			uint rows = SafeArray.Rows(m_pDataSource);
			ListViewItem[] items = new ListViewItem[rows];
			for (uint row = 0u; row < rows; row++)
			{
				items[row] = _Item(row);
			}
			m_pListView.Items.AddRange(items);
		}
	}

	private void _RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
	{
		e.Item = _Item((uint)e.ItemIndex);
	}

	private unsafe ListViewItem _Item(uint row)
	{
		ListViewItem item = new ListViewItem(_Text(SafeArray.Element(m_pDataSource, row, 0u)));
		for (uint col = 1u; col < SafeArray.Columns(m_pDataSource); col++)
		{
			item.SubItems.Add(_Text(SafeArray.Element(m_pDataSource, row, col)));
		}
		return item;
	}

	// Only strings have text; any other element shows empty.
	private static unsafe string _Text(tagTVariant* v)
	{
		return (v->vt == 8) ? new string((char*)(*(int*)((nint)v + 8))) : "";
	}

	private static unsafe void _SetText(tagTVariant* v, ushort* text)
	{
		Module1.VariantClear(v);
		v->vt = 8;
		*(int*)((nint)v + 8) = (int)Module1.BStrCopy(text);
	}

	private static unsafe tagSAFEARRAY* _Transpose(tagSAFEARRAY* psa)
	{
		uint rows = SafeArray.Rows(psa);
		uint cols = SafeArray.Columns(psa);
		tagSAFEARRAY* result = (tagSAFEARRAY*)SafeArray.Create(cols, rows);
		for (uint row = 0u; row < rows; row++)
		{
			for (uint col = 0u; col < cols; col++)
			{
				Module1.VariantCopy(SafeArray.Element(result, col, row), SafeArray.Element(psa, row, col));
			}
		}
		return result;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			m_pListView.RetrieveVirtualItem -= _RetrieveVirtualItem;
			ClearDataSource();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
