/*
 * Tests that UIControl helpers called from a thread-pool worker change controls that were created
 * and shown on the test thread, and that the events they raise run on that thread. Each threaded
 * test shows its controls through Ui.Show and hooks Record to change events. It runs the helpers
 * inside Task.Run and lets Ui.Wait pump the message loop so calls sent back to the UI thread can
 * finish. It then checks the controls' state and, through AssertAllOnThisThread, the thread ids
 * that Record saved in the shared list.
 */
using ObveTec.Windows.Forms;

namespace ObveTec.Tests
{
    public class UIControlTests
    {
        /// <summary>
        /// Holds the managed thread id of every handler call made through Record during the current
        /// test.
        /// </summary>
        private readonly List<int> threads = new List<int>();

        /// <summary>
        /// Matches the EventHandler signature, so it can be attached directly to TextChanged and
        /// similar events.
        /// </summary>
        private void Record(object sender, EventArgs e) => threads.Add(Thread.CurrentThread.ManagedThreadId);

        private void AssertAllOnThisThread()
        {
            // Without this check an empty list would pass Assert.All trivially, and a test in
            // which no hooked event fired would prove nothing about threads.
            Assert.NotEmpty(threads);
            Assert.All(threads, id => Assert.Equal(Thread.CurrentThread.ManagedThreadId, id));
        }

        [Fact]
        public void AddAndClearFromAWorker()
        {
            var list = new ListBox();
            var combo = new ComboBox();
            var tree = new TreeView();
            var panel = new FlowLayoutPanel();
            var grid = new DataGridView();
            grid.Columns.Add("a", "a");
            var images = new ImageList();
            var label = new Label { Text = "label" };
            var picture = new PictureBox { Image = new Bitmap(2, 2) };
            // Ui.Show puts the controls in a FlowLayoutPanel on a shown 600x400 form, so they have
            // handles that calls from the worker can be marshalled through.
            using var form = Ui.Show(list, combo, tree, panel, grid, label, picture);
            // ControlAdded uses ControlEventHandler, so a lambda adapts it to Record, whose
            // EventArgs parameter accepts the derived ControlEventArgs.
            panel.ControlAdded += (s, e) => Record(s, e);
            panel.ControlRemoved += (s, e) => Record(s, e);
            label.TextChanged += Record;

            // Starting at -1 makes a missed assignment fail below: grid.Rows[-1] throws, and index
            // must equal 1.
            int index = -1, row = -1;
            TreeNode child = null;
            // Ui.Wait keeps calling DoEvents while the worker runs, for up to ten seconds, then
            // calls task.Wait, which rethrows any exception from the worker.
            Ui.Wait(Task.Run(() =>
            {
                UIControl.Add(list, "a");
                UIControl.Add(combo, "b");
                UIControl.Add(panel, new Label());
                var root = UIControl.Add(tree, "root", "Root");
                child = UIControl.Add(root, "child", "Child", 1, 2);
                // The tree already holds "root", so the second top-level node lands at index 1.
                index = UIControl.Add(tree, new TreeNode("second"));
                row = UIControl.Add(grid, new object[] { "1" }, "tag");
                // Together with the keyed overload below, this puts two images in the list, which
                // is the count checked afterwards.
                UIControl.Add(tree, images, new Bitmap(4, 4));
                UIControl.Add(tree, images, "key", new Bitmap(4, 4));
            }));
            Assert.Equal(new object[] { "a" }, list.Items.Cast<object>());
            Assert.Equal(new object[] { "b" }, combo.Items.Cast<object>());
            Assert.Single(panel.Controls);
            Assert.Same(tree.Nodes["root"].Nodes["child"], child);
            Assert.Equal(1, child.ImageIndex);
            Assert.Equal(1, index);
            Assert.Equal("tag", grid.Rows[row].Tag);
            Assert.Equal(2, images.Images.Count);

            Ui.Wait(Task.Run(() =>
            {
                UIControl.Clear(list);
                UIControl.Clear(combo);
                UIControl.Clear(panel);
                UIControl.Clear(tree);
                UIControl.Clear(tree, images);
                UIControl.Clear(grid);
                UIControl.Clear(label);
                UIControl.Clear(picture);
            }));
            Assert.Empty(list.Items);
            Assert.Empty(combo.Items);
            Assert.Empty(panel.Controls);
            Assert.Empty(tree.Nodes);
            Assert.Empty(images.Images);
            // When AllowUserToAddRows is true, the grid keeps its new-row placeholder, so one row
            // is left after clearing.
            Assert.Equal(grid.AllowUserToAddRows ? 1 : 0, grid.Rows.Count);
            Assert.Equal(string.Empty, label.Text);
            Assert.Null(picture.Image);
            // The recorded events here are the panel's ControlAdded and ControlRemoved and the
            // label's TextChanged.
            AssertAllOnThisThread();
        }

        [Fact]
        public void AddLineAppendsToARichTextBoxAndAMemoBoxFromAWorker()
        {
            var rich = new RichTextBox();
            var memo = new Windows.ThemedForms.ButtonMemoBox.TClearableMemoBox();
            using var form = Ui.Show(rich, memo);
            rich.TextChanged += Record;
            Ui.Wait(Task.Run(() =>
            {
                UIControl.AddLine(rich, "one");
                UIControl.AddLine(rich, "two");
                UIControl.AddLine(memo, "three");
            }));
            // Each AddLine ends its text with a newline, so "one\ntwo\n" splits into a trailing
            // empty third line.
            Assert.Equal(new[] { "one", "two", "" }, rich.Lines);
            Assert.Equal("three" + Environment.NewLine, memo.MemoBox.Text);
            AssertAllOnThisThread();
        }

        [Fact]
        public void GettersReadFromAWorker()
        {
            var text = new TextBox { Text = "  padded  " };
            var list = new ListBox();
            list.Items.AddRange(new object[] { "a", "b" });
            var combo = new ComboBox();
            // The value 2.9 must come back as 2, not 3, so the fraction is dropped rather than
            // rounded.
            var number = new NumericUpDown { DecimalPlaces = 1, Value = 2.9m };
            using var form = Ui.Show(text, list, combo, number);

            Ui.Wait(Task.Run(() =>
            {
                // These asserts run on the worker; a failure faults the task and is rethrown by
                // the task.Wait inside Ui.Wait.
                Assert.Equal("padded", UIControl.GetText(text));
                Assert.Equal("  padded  ", UIControl.GetText(text, false));
                // With nothing selected, the list gives an empty string and the combo, which has
                // no items, gives -1.
                Assert.Equal(string.Empty, UIControl.GetSelectedValue(list));
                Assert.Equal(-1, UIControl.GetValue(combo));
                Assert.Equal(2, UIControl.GetValue(number));
            }));
            // The selection is changed on the test thread between the two worker runs.
            list.SelectedIndex = 1;
            Ui.Wait(Task.Run(() =>
            {
                Assert.Equal("b", UIControl.GetSelectedValue(list));
                Assert.Equal("b", UIControl.GetValue(list));
            }));
        }

        [Fact]
        public void SettersChangeTheControlOnItsOwnThread()
        {
            var label = new Label();
            var text = new TextBox();
            var combo = new ComboBox();
            combo.Items.AddRange(new object[] { "a", "b" });
            var number = new NumericUpDown();
            var picture = new PictureBox();
            var button = new System.Windows.Forms.Button();
            var menuItem = new ToolStripMenuItem("item");
            var strip = new ToolStrip(new ToolStripItem[] { menuItem });
            // This item is never added to a strip, so SetEnable must also work on an item that has
            // no owning control.
            var loose = new ToolStripMenuItem("loose");
            var tree = new TreeView();
            var node = tree.Nodes.Add("root");
            node.Nodes.Add("child");
            using var form = Ui.Show(label, text, combo, number, picture, strip, tree);
            // The button goes straight onto the form instead of the flow panel, so flow layout
            // does not move it; BringToFront keeps it above the docked panel.
            form.Controls.Add(button);
            button.BringToFront();
            foreach (var control in new Control[] { label, text, button })
            {
                control.TextChanged += Record;
                control.EnabledChanged += Record;
                control.VisibleChanged += Record;
                control.SizeChanged += Record;
                control.LocationChanged += Record;
            }
            var image = new Bitmap(3, 3);

            Ui.Wait(Task.Run(() =>
            {
                UIControl.SetText(label, "label");
                UIControl.SetText(text, "hello");
                UIControl.SetValue(button, "button");
                UIControl.SetValue(combo, 1);
                UIControl.SetValue(number, 7);
                UIControl.SetValue(picture, image);
                UIControl.SetEnable(button, false);
                UIControl.SetEnable(menuItem, false);
                UIControl.SetEnable(loose, false);
                UIControl.SetChecked(menuItem, true);
                UIControl.SetVisible(label, false);
                UIControl.SetSize(button, 90, 40);
                UIControl.SetWidth(text, 120);
                UIControl.SetHeight(label, 33);
                UIControl.SetLocation(button, new Point(5, 6));
                // Only the final result is checked: the width comes from SetClientWidth (520) and
                // the height from SetClientHeight (320).
                UIControl.SetClientSize(form, 500, 300);
                UIControl.SetClientWidth(form, 520);
                UIControl.SetClientHeight(form, 320);
                UIControl.SetTopMost(form, true);
                UIControl.Expand(node);
            }));
            Assert.Equal("label", label.Text);
            // SetText on a TextBox must leave the caret at the end: "hello" has length 5.
            Assert.Equal(5, text.SelectionStart);
            Assert.Equal("button", button.Text);
            Assert.Equal(1, combo.SelectedIndex);
            Assert.Equal(7, number.Value);
            Assert.Same(image, picture.Image);
            Assert.False(button.Enabled || menuItem.Enabled || loose.Enabled);
            Assert.True(menuItem.Checked);
            Assert.False(label.Visible);
            Assert.Equal(new Size(90, 40), button.Size);
            Assert.Equal(120, text.Width);
            Assert.Equal(33, label.Height);
            Assert.Equal(new Point(5, 6), button.Location);
            Assert.Equal(new Size(520, 320), form.ClientSize);
            Assert.True(form.TopMost);
            Assert.True(node.IsExpanded);
            AssertAllOnThisThread();
        }

        [Fact]
        public void FindChildControlSkipsMatchesNestedInAMatch()
        {
            var inner = new Panel();
            var outer = new Panel();
            outer.Controls.Add(inner);
            var other = new Panel();
            var group = new GroupBox();
            group.Controls.Add(other);
            using var form = Ui.Show(outer, group);
            // The outer panel matches, so its nested panel is skipped; the GroupBox is not a
            // Panel, so it is searched and yields "other".
            Assert.Equal(new[] { outer, other }, UIControl.FindChildControl<Panel>(form.Controls[0]));
            // form.Controls[0] is the FlowLayoutPanel added by Ui.Show, which derives from Panel,
            // so the search from the form stops there and returns only it.
            Assert.Equal(new[] { form.Controls[0] }, UIControl.FindChildControl<Panel>(form));
        }

        [Fact]
        public void IsChildWalksUpFromTheDropNode()
        {
            var root = new TreeNode("root");
            var middle = root.Nodes.Add("middle");
            var leaf = middle.Nodes.Add("leaf");
            Assert.True(UIControl.IsChild(middle, leaf));
            Assert.False(UIControl.IsChild(leaf, middle));
            Assert.True(UIControl.IsChild(root, leaf));
        }
    }
}
