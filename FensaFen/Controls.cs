using System.Windows.Forms;

namespace FensaFen;

// The engine's controls, each the Windows Forms control it shows as. ControlsAddBehindContainer
// keeps a Frame, MultiPage or ListBox in front of a control dropped over it.
public class Frame : GroupBox
{
}

public class MultiPage : TabControl
{
}

public class Label : System.Windows.Forms.Label
{
}

public class OptionButton : RadioButton
{
}

public class Image : PictureBox
{
}

public class WApplicationContext : ApplicationContext
{
}
