// PLACEHOLDER: to be written
namespace FensaFen;

public static class FormToolTip { public static void SetToolTipText(System.Windows.Forms.Control c, string t){} public static void ShowToolTip(System.Windows.Forms.Control c){} public static void Hide(System.Windows.Forms.Control c){} }
