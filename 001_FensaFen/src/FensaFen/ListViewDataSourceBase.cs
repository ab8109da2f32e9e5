// PLACEHOLDER: to be written
namespace FensaFen;

internal class ListViewDataSourceBase : System.IDisposable { protected unsafe tagSAFEARRAY* m_pDataSource, m_pColumns; protected System.Windows.Forms.ListView m_pListView; public ListViewDataSourceBase(System.Windows.Forms.ListView l){}
 public unsafe virtual tagSAFEARRAY* DataSource{get;set;} public unsafe virtual tagSAFEARRAY* ColumnData{get;set;} public unsafe virtual tagSAFEARRAY* ListData{get;set;}
 public unsafe virtual void AddItem(uint i, ushort* t){} public virtual void RemoveItem(uint i){} public unsafe virtual void PutItem(uint r, uint c, ushort* t){}
 protected virtual void ClearDataSource(){} protected void ClearDataSourceCover(){} protected void ClearColumnsCover(){} protected void ColumnChanging(int n){} public System.Action ColumnChanged; protected void _LoadListData(){}
 protected virtual void Dispose(bool d){} public void Dispose(){} }
