// The engine's part for one form: a form holding a parent control with a label and a text box,
// the form's events and the parent's (input on its children included) wired to engine objects,
// and every event the engine gets printed until the window is closed.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FensaFen;

class Parent : UserControl
{
}

static unsafe class Program
{
    static ITalretecVBADispatch* Engine(string name) => ITalretecVBADispatch.Create((e, args) =>
        Console.WriteLine($"{name}_{e}({string.Join(", ", args.Select(a => a is WFormEvent.QueryCloseArgs close ? close.CloseReason : a))})"));

    [STAThread]
    static void Main()
    {
        FensaFen.Form form = new FensaFen.Form { Text = "FensaFen", ClientSize = new Size(320, 200) };
        Parent parent = new Parent { Bounds = new Rectangle(10, 10, 300, 180) };
        parent.Controls.Add(new System.Windows.Forms.Label { Text = "Label", Bounds = new Rectangle(10, 10, 100, 24) });
        parent.Controls.Add(new TextBox { Bounds = new Rectangle(10, 50, 150, 24) });
        form.Controls.Add(parent);

        new WFormEvent(Engine("UserForm"), null).initializeEvents(form);
        WUIControlEvent parentEvent = new WUIControlEvent(Engine("Parent"), null);
        parentEvent.initializeEvents(parent);
        new WTransparentEvents(parent, parentEvent).AddControls(parent.Controls.Cast<Control>().ToArray());
        Application.Run(form);
    }
}
