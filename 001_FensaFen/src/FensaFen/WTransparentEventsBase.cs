// PLACEHOLDER: to be written
namespace FensaFen;

public abstract class WTransparentEventsBase : System.IDisposable { protected System.Windows.Forms.Control m_pParent; protected System.EventHandler MouseActivate, ParentNotify; public WTransparentEventsBase(System.Windows.Forms.Control p){m_pParent=p;} public abstract void AddControl(System.Windows.Forms.Control c); public void AddControls(params System.Windows.Forms.Control[] c){} protected virtual void Dispose(bool A_0){} public void Dispose(){} }
