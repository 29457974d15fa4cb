using System;
using System.Drawing;
using System.Windows.Forms;
using melravo.winforms;

// A window as a caller of melravowinforms builds it: a rich edit with a coloured border, a
// themed context menu on it, and a label sized to its text. With an argument N it opens the
// menu, and closes itself after N seconds.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Form form = new Form { Text = "melravowinforms example", ClientSize = new Size(360, 220) };
        const string caption = "Right-click the box for its menu:";
        Label label = new Label { Text = caption, Location = new Point(20, 15) };
        using (Graphics graphics = form.CreateGraphics())
            label.Size = TextUtil.GetTextSize(graphics, caption, label.Font, new Size(340, 100)) + new Size(4, 4);

        CContextMenu menu = new CContextMenu();
        menu.Items.Add("Copy");
        menu.Items.Add("Paste");
        CRichEdit edit = new CRichEdit
        {
            Location = new Point(20, 50),
            Size = new Size(320, 150),
            BorderColour = Color.DarkOrange,
            Text = "A CRichEdit with a dark orange border.",
            ContextMenuStrip = menu,
        };
        form.Controls.Add(label);
        form.Controls.Add(edit);

        if (args.Length > 0)
        {
            form.Shown += (sender, e) => menu.Show(edit, new Point(40, 40));
            Timer timer = new Timer { Interval = int.Parse(args[0]) * 1000 };
            timer.Tick += (sender, e) => form.Close();
            timer.Start();
        }
        Application.Run(form);
    }
}
