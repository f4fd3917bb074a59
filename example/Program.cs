/*
 * Builds one window holding one of each themed and plain control so they can be tried together.
 * Control events write to the read-only log box through UIControl.AddLine, and the entry boxes and
 * pickers name the OK button as their AcceptButton. Every control is flowed into one scrolling
 * panel that sits above a status strip, and the two bars of the strip's progress item are filled
 * once the form is shown.
 */
using ObveTec.Windows.Forms;
using TButton = ObveTec.Windows.ThemedForms.TButton;
using TButtonTextBox = ObveTec.Windows.ThemedForms.TButtonTextBox;
using TCommon2ListBox = ObveTec.Windows.ThemedForms.TCommon2ListBox;
using TTextBox = ObveTec.Windows.ThemedForms.TTextBox;
using ObveTec.Windows.ThemedForms.Button;
using ObveTec.Windows.ThemedForms.ButtonMemoBox;
using ObveTec.Windows.ThemedForms.ButtonTextBox;
using ObveTec.Windows.ThemedForms.PickerBox;

namespace Example
{
    /// <summary>
    /// One window holding one of each control of the library, wired as a host must wire them.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // This must run before any control is created, or the controls are drawn without
            // visual styles.
            Application.EnableVisualStyles();

            var log = new TReadOnlyRichTextBox { Size = new Size(300, 120) };
            var ok = new TButton { Text = "OK" };
            // MouseClick is used rather than Click because, as BuildingBlocksTests shows, Enter on
            // a focused TButton raises MouseClick, so this one handler sees both the mouse and the
            // keyboard.
            ok.MouseClick += (s, e) => UIControl.AddLine(log, "OK pressed");

            var textBox = new TTextBox { Text = "TTextBox", AcceptButton = ok };
            var buttonTextBox = new TButtonTextBox { Text = "TButtonTextBox", AcceptButton = ok };
            buttonTextBox.SetIcon("edit-2-circle");
            buttonTextBox.OnButtonClick += (s, e) => UIControl.AddLine(log, "Button of " + buttonTextBox.Text);
            var numericPicker = new TNumericPickerBox { AcceptButton = ok };
            numericPicker.Clear(1, 10, 3);
            var yesNoPicker = new TYesNoPickerBox { Value = true, AcceptButton = ok };

            var list = new TCommon2ListBox();
            list.Items.AddRange(new object[] { "One", "Two", "Three" });
            list.OnAdd += (s, e) => UIControl.AddLine(log, "Add");
            // SelectedItem is null when nothing is selected, and the string concatenation then
            // logs just "Edit ".
            list.OnEdit += (s, e) => UIControl.AddLine(log, "Edit " + list.ListBox.SelectedItem);

            var menu = new ContextMenuStrip();
            menu.Items.Add("First");
            menu.Items.Add("Second");
            var menuButton = new TMenuButton { Text = "TMenuButton", ContextMenuStrip = menu };

            var comboBox = new TC1ComboBox();
            comboBox.Items.AddRange(new object[] { "Red", "Green", "Blue" });
            comboBox.SelectedIndex = 0;
            var listBox = new TC1ListBox();
            listBox.Items.AddRange(new object[] { "Alpha", "Beta", "Gamma" });
            var progressBar = new TC1ProgressBar { Size = new Size(200, 24), Value = 30 };

            var tree = new TMenuTreeView { Size = new Size(160, 140) };
            tree.Nodes.Add("Files").Nodes.AddRange(new[] { new TreeNode("Open"), new TreeNode("Save") });
            tree.Nodes.Add("Help").Nodes.Add("About");
            // TMenuTreeView cancels Expand and Collapse called on single nodes, as FormsTests
            // shows, but ExpandAll goes through, so this call opens both headers.
            tree.ExpandAll();

            var container = new TVisualContainer { Size = new Size(200, 120), BackgroundGridSize = 20 };
            container.InvalidateBackground();
            var child = new Label { Text = "Child", AutoSize = true, BackColor = Color.White };
            // PreferredSize gives the label's text size before it is placed. GetControlPosition
            // keeps that rectangle at least 2 pixels inside the container and snaps it to the grid
            // when SnapToGridSpacing is not zero.
            child.Location = container.GetControlPosition(new Rectangle(new Point(38, 42), child.PreferredSize));
            container.Controls.Add(child);

            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            panel.Controls.AddRange(new Control[] {
                textBox, buttonTextBox, new TClearableTextBox { Text = "TClearableTextBox" }, new TFolderTextBox(),
                new TKeyCodeTextBox(), new TOpenFileTextBox(), new TSaveFileTextBox(),
                new TClearableMemoBox { Text = "TClearableMemoBox" }, numericPicker, yesNoPicker, list, menuButton,
                ok, comboBox, listBox, progressBar, tree, log, container
            });

            var progress = new TToolStripDblProgress();
            var status = new StatusStrip();
            status.Items.Add(progress);

            var form = new Form { Text = "ObveTec controls", Size = new Size(820, 620) };
            form.Controls.Add(panel);
            // Docking starts from the last added control, so the strip takes the bottom edge first
            // and the filling panel gets what is left. Added in the other order, the panel would
            // run under the strip.
            form.Controls.Add(status);
            form.Shown += (s, e) =>
            {
                // Bar 1 gets the range 0 to 10 with value 4, and bar 2 gets 0 to 100 with value
                // 75. A value outside its range is clamped, as 25 becomes 10 in
                // BuildingBlocksTests.
                UIControl.SetValue(progress, 1, 0, 10, 4);
                UIControl.SetValue(progress, 2, 0, 100, 75);
                UIControl.AddLine(log, "Ready");
            };
            Application.Run(form);
        }
    }
}
