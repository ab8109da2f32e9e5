// PLACEHOLDER: to be written
namespace FensaFen;

public class Page : System.Windows.Forms.TabPage { public string Accelerator{get;set;} public void setToolTipText(string s){} }
