// PLACEHOLDER: to be written
namespace FensaFen;

public class Frame : System.Windows.Forms.GroupBox {}
public class MultiPage : System.Windows.Forms.TabControl {}
public class Label : System.Windows.Forms.Label {}
public class OptionButton : System.Windows.Forms.RadioButton {}
public class Image : System.Windows.Forms.PictureBox {}
public class WApplicationContext : System.Windows.Forms.ApplicationContext {}
