// The engine's part for one form: a form holding a parent control with a label and a text box,
// the form's events and the parent's (input on its children included) wired to engine objects,
// and every event the engine gets printed until the window is closed. Beside it a ListBox shows a
// two-column list bound as the engine hands it, then one row added.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FensaFen;
using TalretecVBA;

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
        FensaFen.Form form = new FensaFen.Form { Text = "FensaFen", ClientSize = new Size(500, 200) };
        Parent parent = new Parent { Bounds = new Rectangle(10, 10, 300, 180) };
        parent.Controls.Add(new System.Windows.Forms.Label { Text = "Label", Bounds = new Rectangle(10, 10, 100, 24) });
        parent.Controls.Add(new TextBox { Bounds = new Rectangle(10, 50, 150, 24) });
        form.Controls.Add(parent);

        FensaFen.ListBox list = new FensaFen.ListBox { Bounds = new Rectangle(320, 10, 170, 180) };
        void* rows = SafeArray.Create(2, 2);
        string[] cells = { "Apple", "Pear", "red", "green" };
        for (uint i = 0; i < 4; i++)
        {
            tagTVariant* cell = SafeArray.Element(rows, i % 2, i / 2);
            cell->vt = 8;
            *(int*)((byte*)cell + 8) = (int)BStr.FromString(cells[i]);
        }
        list.DataSource = (tagSAFEARRAY*)rows;
        fixed (char* plum = "Plum")
            list.AddItem(2, (ushort*)plum);
        form.Controls.Add(list);

        new WFormEvent(Engine("UserForm"), null).initializeEvents(form);
        WUIControlEvent parentEvent = new WUIControlEvent(Engine("Parent"), null);
        parentEvent.initializeEvents(parent);
        new WTransparentEvents(parent, parentEvent).AddControls(parent.Controls.Cast<Control>().ToArray());
        Application.Run(form);
    }
}
