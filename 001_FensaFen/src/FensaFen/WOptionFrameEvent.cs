// PLACEHOLDER: to be written
namespace FensaFen;

public class WOptionFrameEvent : WUIControlEvent { public unsafe WOptionFrameEvent(ITalretecVBADispatch* a, WControl* b):base(a,b){} }
