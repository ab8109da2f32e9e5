// PLACEHOLDER: to be written
namespace FensaFen;

public class ListBox : System.Windows.Forms.ListView { public object DataSource{get;set;} public int BoundColumn{get;set;} public bool ColumnHeads{get;set;} public unsafe void GetValue(int c, TalretecVBA.tagTVariant* r){} }
