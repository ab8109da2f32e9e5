/*
 * Connects OLE SAFEARRAY data to a Windows Forms ListView through two data-source variants, and
 * adds a window-message filter. The virtual-mode source only sizes VirtualListSize from the
 * array's row count and redraws. The other source fills and edits the ListView's item collection
 * directly. In both, replacing DataSource first clears the old array and its cover state, and
 * setting DataSource, ColumnData or ListData re-runs _InitDataSource, which reports the column
 * count through ColumnChanging and then ColumnChanged. WPassEventControl subclasses an existing
 * control's window to intercept two messages.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace FensaFen;

internal class ListViewVirtualModeDataSource : ListViewDataSourceBase
{
	public override unsafe tagSAFEARRAY* DataSource
	{
		get
		{
			return m_pDataSource;
		}
		set
		{
			// Assigning the same pointer again skips the clearing but still reinitializes, so
			// reassigning the current array refreshes the view.
			if (m_pDataSource != value)
			{
				ClearDataSource();
				m_pDataSource = value;
			}
			_InitDataSource();
		}
	}

	public override unsafe tagSAFEARRAY* ColumnData
	{
		get
		{
			return base.ColumnData;
		}
		set
		{
			base.ColumnData = value;
			_InitDataSource();
		}
	}

	public override unsafe tagSAFEARRAY* ListData
	{
		get
		{
			return base.ListData;
		}
		set
		{
			base.ListData = value;
			_InitDataSource();
		}
	}

	public ListViewVirtualModeDataSource(ListView pParent)
		: base(pParent)
	{
	}

	public override unsafe void AddItem(uint index, ushort* text)
	{
		base.AddItem(index, text);
		tagSAFEARRAY* pDataSource = m_pDataSource;
		// The first ushort of a SAFEARRAY is its dimension count. A one-dimensional array gives
		// one row per element. Otherwise the int at offset 16 divides the total, so 12 elements
		// with 3 there give 4 rows.
		bool singleDimension = *(ushort*)pDataSource == 1;
		uint count = Module1.SafeArrayElementCount(pDataSource);
		uint rows;
		if (singleDimension)
		{
			rows = count;
		}
		else
		{
			uint columns = (uint)(*(int*)((nint)m_pDataSource + 16));
			rows = count / columns;
		}
		// VirtualListSize is written only when it differs, but Invalidate always runs so rows
		// whose content moved are drawn again.
		if (m_pListView.VirtualListSize != (int)rows)
		{
			m_pListView.VirtualListSize = (int)rows;
		}
		m_pListView.Invalidate();
	}

	public override unsafe void RemoveItem(uint index)
	{
		base.RemoveItem(index);
		// The row count is computed as in AddItem, after the base removal, so the virtual size
		// follows the shrunken array; m_pDataSource must be non-null here.
		tagSAFEARRAY* pDataSource = m_pDataSource;
		bool singleDimension = *(ushort*)pDataSource == 1;
		uint count = Module1.SafeArrayElementCount(pDataSource);
		uint rows;
		if (singleDimension)
		{
			rows = count;
		}
		else
		{
			uint columns = (uint)(*(int*)((nint)m_pDataSource + 16));
			rows = count / columns;
		}
		if (m_pListView.VirtualListSize != (int)rows)
		{
			m_pListView.VirtualListSize = (int)rows;
		}
		m_pListView.Invalidate();
	}

	/// <summary>
	/// Only a cell value changes, so the size stays and a repaint is enough.
	/// </summary>
	public override unsafe void PutItem(uint row, uint col, ushort* text)
	{
		base.PutItem(row, col, text);
		m_pListView.Invalidate();
	}

	private void DisposeManagedResources()
	{
	}

	/// <summary>
	/// The int at offset 12 is the array's data pointer in this 32-bit layout. The whole array is
	/// destroyed and the field nulled only when data exists; otherwise the pointer is kept.
	/// </summary>
	protected override unsafe void ClearDataSource()
	{
		tagSAFEARRAY* pDataSource = m_pDataSource;
		if (pDataSource != (void*)0 && *(int*)((nint)pDataSource + 12) != 0)
		{
			Module1.SafeArrayDestroy(m_pDataSource);
			m_pDataSource = null;
		}
		ClearDataSourceCover();
		ClearColumnsCover();
	}

	private unsafe void _InitDataSource()
	{
		// With no array or no data, columns stays uint.MaxValue, which the int cast turns into -1
		// for ColumnChanging, and the virtual size becomes 0. A 1-D array of 5 gives 1 column and
		// 5 rows; a 2-D array of 12 with 3 at offset 16 gives 3 columns and 4 rows.
		uint columns = uint.MaxValue;
		uint rows = 0u;
		tagSAFEARRAY* pDataSource = m_pDataSource;
		if (pDataSource != (void*)0 && *(int*)((nint)pDataSource + 12) != 0)
		{
			bool singleDimension = *(ushort*)pDataSource == 1;
			uint count = Module1.SafeArrayElementCount(pDataSource);
			if (singleDimension)
			{
				columns = 1u;
			}
			else
			{
				columns = (uint)(*(int*)((nint)m_pDataSource + 16));
			}
			if (singleDimension)
			{
				rows = count;
			}
			else
			{
				rows = count / columns;
			}
		}
		// BeginUpdate and EndUpdate bracket the column rebuild and resize so the view repaints
		// once; ColumnChanged fires only afterwards.
		m_pListView.BeginUpdate();
		ColumnChanging((int)columns);
		m_pListView.VirtualListSize = (int)rows;
		m_pListView.EndUpdate();
		ColumnChanged?.Invoke();
	}

	/// <summary>
	/// The finally makes the base disposal run even if DisposeManagedResources throws; the
	/// non-disposing path goes straight to the base.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				DisposeManagedResources();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}
internal class ListViewDataSource : ListViewDataSourceBase
{
	public override unsafe tagSAFEARRAY* DataSource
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
			_InitDataSource();
		}
	}

	public override unsafe tagSAFEARRAY* ColumnData
	{
		get
		{
			return base.ColumnData;
		}
		set
		{
			base.ColumnData = value;
			_InitDataSource();
		}
	}

	public override unsafe tagSAFEARRAY* ListData
	{
		get
		{
			return base.ListData;
		}
		set
		{
			base.ListData = value;
			_InitDataSource();
		}
	}

	public ListViewDataSource(ListView pParent)
		: base(pParent)
	{
	}

	public override unsafe void AddItem(uint index, ushort* text)
	{
		base.AddItem(index, text);
		ClearColumnsCover();
		// Text is appended when the index equals the item count and inserted when it is smaller; a
		// larger index changes neither the array nor the view.
		if (m_pListView.Items.Count == (int)index)
		{
			m_pListView.Items.Add(new string((char*)text));
		}
		else if (m_pListView.Items.Count > (int)index)
		{
			m_pListView.Items.Insert((int)index, new string((char*)text));
		}
	}

	public override unsafe void RemoveItem(uint index)
	{
		base.RemoveItem(index);
		// Per-row variants in m_pColumns are cleared by hand: columns is the total divided by the
		// int at offset 16, and a row is that many 16-byte VARIANTs from the data pointer at
		// offset 12. With 12 elements and 3 there, columns is 4 and index 2 clears the four
		// entries from byte 128. A 1-D array counts as one row, so only index 0 is cleared.
		tagSAFEARRAY* pColumns = m_pColumns;
		if (pColumns != (void*)0)
		{
			bool singleDimension = *(ushort*)pColumns == 1;
			uint count = Module1.SafeArrayElementCount(pColumns);
			uint columns;
			if (singleDimension)
			{
				columns = count;
			}
			else
			{
				uint rows = (uint)(*(int*)((nint)m_pColumns + 16));
				columns = count / rows;
			}
			if (0u < columns && index < count / columns)
			{
				int offset = (int)(columns * index) * 16;
				uint remaining = columns;
				do
				{
					Module1.VariantClear((TalretecVBA.tagTVariant*)(*(int*)((nint)m_pColumns + 12) + offset));
					offset += 16;
					remaining--;
				}
				while (remaining > 0);
			}
			ClearColumnsCover();
		}
		// The ListView item is removed only when index is in range, whether or not any columns
		// were cleared.
		if (m_pListView.Items.Count > (int)index)
		{
			m_pListView.Items.RemoveAt((int)index);
		}
	}

	private void DisposeManagedResources()
	{
	}

	/// <summary>
	/// Unlike the virtual-mode source, only the data block is freed. The descriptor and
	/// m_pDataSource stay, leaving a non-null array with a zero data pointer, which _InitDataSource
	/// treats as empty.
	/// </summary>
	protected override unsafe void ClearDataSource()
	{
		tagSAFEARRAY* pDataSource = m_pDataSource;
		// pvData is zeroed only when SafeArrayDestroyData returns a non-negative (success) result.
		if (pDataSource != (void*)0 && *(int*)((nint)pDataSource + 12) != 0 && Module1.SafeArrayDestroyData(pDataSource) >= 0)
		{
			*(int*)((nint)m_pDataSource + 12) = 0;
		}
		ClearDataSourceCover();
		ClearColumnsCover();
	}

	private unsafe void _InitDataSource()
	{
		// 255 is the fallback when there is no array or no data; otherwise it is 1 for a 1-D array
		// or the int at offset 16. _LoadListData runs inside the update bracket so items are added
		// without intermediate repaints.
		uint columns = 255u;
		m_pListView.BeginUpdate();
		tagSAFEARRAY* pDataSource = m_pDataSource;
		if (pDataSource != (void*)0 && *(int*)((nint)pDataSource + 12) != 0)
		{
			columns = (uint)((*(ushort*)pDataSource == 1) ? 1 : (*(int*)((nint)pDataSource + 16)));
		}
		ColumnChanging((int)columns);
		_LoadListData();
		m_pListView.EndUpdate();
		ColumnChanged?.Invoke();
	}

	/// <summary>
	/// Same disposal pattern as the virtual-mode source.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				DisposeManagedResources();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}
[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
public class WPassEventControl : NativeWindow, IDisposable
{
	/// <summary>
	/// AssignHandle subclasses the control's existing window, so WndProc sees its messages before
	/// the control does; reading Handle creates the window if it does not exist yet.
	/// </summary>
	public WPassEventControl(Control pControl)
	{
		AssignHandle(pControl.Handle);
	}

	private void ReleaseWindowHandle()
	{
		ReleaseHandle();
	}

	protected override void WndProc(ref Message m)
	{
		// Message 132 is answered with -1 without the base procedure, message 62464 is swallowed
		// with no result set, and all others get normal processing.
		if (m.Msg == 132)
		{
			m.Result = new IntPtr(-1);
		}
		else if (m.Msg != 62464)
		{
			base.WndProc(ref m);
		}
	}

	/// <summary>
	/// ReleaseHandle detaches from the window and restores its previous window procedure; the
	/// control itself is not disposed.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseWindowHandle();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
