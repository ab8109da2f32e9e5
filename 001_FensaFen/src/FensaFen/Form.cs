// PLACEHOLDER: to be written
namespace FensaFen;

public class Form : System.Windows.Forms.Form { public void HideForm(){} public int ScrollHeight{get;set;} public int ScrollWidth{get;set;} public int ScrollTop{get;set;} public int ScrollLeft{get;set;} }
