// PLACEHOLDER: to be written
namespace FensaFen;

public class WUIControlEvent : System.IDisposable { public unsafe WUIControlEvent(ITalretecVBADispatch* a, WControl* b){}
 public virtual void initializeEvents(object o){}
 public void OnEvent_Click(object s, System.EventArgs e){} public void OnEvent_DblClick(object s, System.EventArgs e){}
 public void OnEvent_MouseDown(object s, System.Windows.Forms.MouseEventArgs e){} public void OnEvent_MouseUp(object s, System.Windows.Forms.MouseEventArgs e){} public void OnEvent_MouseMove(object s, System.Windows.Forms.MouseEventArgs e){}
 public void OnEvent_KeyDown(object s, System.Windows.Forms.KeyEventArgs e){} public void OnEvent_KeyUp(object s, System.Windows.Forms.KeyEventArgs e){} public void OnEvent_KeyPress(object s, System.Windows.Forms.KeyPressEventArgs e){}
 public virtual void OnEvent_Change(object s, System.EventArgs e){} public void OnEvent_Scroll(object s, System.Windows.Forms.ScrollEventArgs e){} public void OnEvent_Activate(object s, System.EventArgs e){} public void OnEvent_Terminate(object s, System.EventArgs e){}
 protected virtual void Dispose(bool A_0){} public void Dispose(){} }
