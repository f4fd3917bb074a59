/*
 * Checks the themed Forms controls by what they visibly do: how TC1ComboBox paints its items, the
 * move, remove, copy and key commands of TC1ListBox, and the clamping, fill and thread handling of
 * both progress bar types. It also covers the header and selection rules of TMenuTreeView,
 * trimming in TReadOnlyRichTextBox, and the snapping, bounds, change events, grid image and
 * selection drawing of TVisualContainer. The pixel tests draw onto bitmaps filled first with a
 * known colour and count exact matches.
 */
using ObveTec.Windows.Forms;
using ObveTec.Windows.ThemedForms;

namespace ObveTec.Tests
{
    public class FormsTests
    {
        /// <summary>
        /// The bitmap is cleared to magenta first, so any pixel the draw call leaves alone stays
        /// magenta; the 120 by 20 item rectangle covers the whole bitmap.
        /// </summary>
        private static Bitmap DrawItem(Action<DrawItemEventArgs> draw, int index, DrawItemState state)
        {
            var bitmap = new Bitmap(120, 20);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Magenta);
                draw(new DrawItemEventArgs(g, SystemFonts.DefaultFont, new Rectangle(0, 0, 120, 20), index, state));
            }
            return bitmap;
        }

        /// <summary>
        /// Whole ARGB values are compared, so a pixel counts only when alpha and all three channels
        /// match exactly, and blended edge shades are not counted.
        /// </summary>
        private static int Count(Bitmap bitmap, Color colour)
        {
            int n = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb()) n++;
            return n;
        }

        [Fact]
        public void ComboBoxPaintsItemsInTheThemeColours()
        {
            var combo = new TC1ComboBox();
            combo.Items.AddRange(new object[] { "MWMWMW", "two" });
            using var form = Ui.Show(combo);
            Action<DrawItemEventArgs> draw = e => Ui.Raise(combo, "OnDrawItem", e);

            var normal = DrawItem(draw, 0, DrawItemState.None);
            // The pixel at (118, 1) sits at the right end of the top row, away from the text, so
            // it shows the item background.
            Assert.Equal(CurrentTheme.BackColour.ToArgb(), normal.GetPixel(118, 1).ToArgb());
            Assert.True(Count(normal, CurrentTheme.FontColour) > 0);
            var selected = DrawItem(draw, 0, DrawItemState.Selected);
            Assert.Equal(CurrentTheme.HoverBackColour.ToArgb(), selected.GetPixel(118, 1).ToArgb());
            Assert.True(Count(selected, CurrentTheme.HoverFontColour) > 0);
            // With ComboBoxEdit set, the item is the edit part of the box, which keeps the plain
            // background even when selected.
            var edit = DrawItem(draw, 0, DrawItemState.Selected | DrawItemState.ComboBoxEdit);
            Assert.Equal(CurrentTheme.BackColour.ToArgb(), edit.GetPixel(118, 1).ToArgb());

            // Index -1 and index 2, one past the two items, must draw nothing, so all 2400 pixels
            // stay magenta.
            Assert.Equal(120 * 20, Count(DrawItem(draw, -1, DrawItemState.None), Color.Magenta));
            Assert.Equal(120 * 20, Count(DrawItem(draw, 2, DrawItemState.None), Color.Magenta));
        }

        /// <summary>
        /// The form is handed out so the caller can dispose it with using.
        /// </summary>
        private static TC1ListBox List(out Form form, params string[] items)
        {
            var list = new TC1ListBox();
            list.Items.AddRange(items);
            form = Ui.Show(list);
            return list;
        }

        private static string[] Items(ListBox list) => list.Items.Cast<string>().ToArray();

        [Fact]
        public void ListBoxMovesKeepTheMovedItemSelected()
        {
            var list = List(out var form, "a", "b", "c", "d");
            using (form)
            {
                // "c" at index 2 goes to the top, then MoveDown swaps it with "a" and MoveToBottom
                // sends it to index 3. At the bottom MoveDown does nothing and MoveUp brings it
                // back to index 2; at index 0, MoveUp and MoveToTop do nothing.
                list.SelectedIndex = 2;
                list.MoveToTop();
                Assert.Equal(new[] { "c", "a", "b", "d" }, Items(list));
                Assert.Equal("c", list.SelectedItem);
                list.MoveDown();
                Assert.Equal(new[] { "a", "c", "b", "d" }, Items(list));
                list.MoveToBottom();
                Assert.Equal(new[] { "a", "b", "d", "c" }, Items(list));
                Assert.Equal(3, list.SelectedIndex);
                list.MoveDown();
                list.MoveUp();
                Assert.Equal(new[] { "a", "b", "c", "d" }, Items(list));
                Assert.Equal(2, list.SelectedIndex);
                list.SelectedIndex = 0;
                list.MoveUp();
                list.MoveToTop();
                Assert.Equal(new[] { "a", "b", "c", "d" }, Items(list));
            }
        }

        [Fact]
        public void ListBoxRemoveSelectsTheNextItemAndCopyAppendsTheSameObject()
        {
            var list = List(out var form, "a", "b", "c");
            using (form)
            {
                // Removing "b" at index 1 selects "c", which moved into that index. Removing "c",
                // now last, selects "a" before it. CopyItem then appends the very same object and
                // selects it at index 1.
                list.SelectedIndex = 1;
                list.RemoveItem();
                Assert.Equal("c", list.SelectedItem);
                list.RemoveItem();
                Assert.Equal("a", list.SelectedItem);
                list.CopyItem();
                Assert.Equal(2, list.Items.Count);
                Assert.Same(list.Items[0], list.Items[1]);
                Assert.Equal(1, list.SelectedIndex);
            }
        }

        [Fact]
        public void ListBoxDoesNothingWithoutASelection()
        {
            var list = List(out var form, "a", "b", "c");
            using (form)
            {
                // With SelectedIndex -1, every command leaves the items as they are.
                list.SelectedIndex = -1;
                list.MoveToTop();
                list.MoveUp();
                list.MoveDown();
                list.MoveToBottom();
                list.RemoveItem();
                list.CopyItem();
                Assert.Equal(new[] { "a", "b", "c" }, Items(list));
            }
        }

        [Fact]
        public void ListBoxKeysMoveRemoveAndClear()
        {
            var list = List(out var form, "a", "b", "c", "d");
            using (form)
            {
                void Key(Keys keys) => Ui.Raise(list, "OnKeyDown", new KeyEventArgs(keys));
                list.SelectedIndex = 2;
                // Ctrl+Home, Alt+Down, Ctrl+End and Alt+Up do the same as MoveToTop, MoveDown,
                // MoveToBottom and MoveUp.
                Key(Keys.Control | Keys.Home);
                Assert.Equal(new[] { "c", "a", "b", "d" }, Items(list));
                Key(Keys.Alt | Keys.Down);
                Key(Keys.Control | Keys.End);
                Assert.Equal(new[] { "a", "b", "d", "c" }, Items(list));
                Key(Keys.Alt | Keys.Up);
                Assert.Equal(new[] { "a", "b", "c", "d" }, Items(list));
                // Home alone moves nothing and the selection stays on "c", since Delete then
                // removes "c" and selects "d" in its place.
                Key(Keys.Home);
                Assert.Equal(new[] { "a", "b", "c", "d" }, Items(list));
                Key(Keys.Delete);
                Assert.Equal(new[] { "a", "b", "d" }, Items(list));
                Assert.Equal("d", list.SelectedItem);
                // Ctrl+Shift+Delete removes every item, not only the selected one.
                Key(Keys.Control | Keys.Shift | Keys.Delete);
                Assert.Empty(list.Items);
            }
        }

        /// <summary>
        /// Both progress bar types run through the same three theories.
        /// </summary>
        public static IEnumerable<object[]> ProgressBars => new[] { new object[] { typeof(TC1ProgressBar) }, new object[] { typeof(TCustomProgressBar) } };

        [Theory]
        [MemberData(nameof(ProgressBars))]
        public void ProgressBarHoldsItsValueInRangeAndShowsIt(Type type)
        {
            dynamic bar = Activator.CreateInstance(type);
            using var form = Ui.Show((Control)bar);
            Label label = ((Control)bar).Controls.OfType<Label>().Single();

            // The default range is 0 to 100, so 150 clamps to 100, and the label reads
            // value/maximum.
            bar.Value = 150;
            Assert.Equal(100, bar.Value);
            Assert.Equal("100/100", label.Text);
            // Minimum is clamped to between 0 and Maximum, so 120 becomes 100 and -5 becomes 0.
            bar.Minimum = 120;
            Assert.Equal(100, bar.Minimum);
            bar.Minimum = -5;
            Assert.Equal(0, bar.Minimum);
            bar.Minimum = 20;
            bar.Value = 5;
            Assert.Equal(20, bar.Value);
            // A maximum below the minimum stops at the minimum, 20 here. TToolStripDblProgress is
            // different, because its Maximum setters lower the minimum first.
            bar.Maximum = 10;
            Assert.Equal(20, bar.Maximum);
            bar.Maximum = 60;
            bar.Value = 45;
            Assert.Equal("45/60", label.Text);

            bar.Reset(8);
            Assert.Equal(new[] { 0, 0, 8 }, new int[] { bar.Minimum, bar.Value, bar.Maximum });
            Assert.Equal("0/8", label.Text);
        }

        [Theory]
        [MemberData(nameof(ProgressBars))]
        public void ProgressBarFillsValueOverMaximumOfItsInnerWidth(Type type)
        {
            var bar = (Control)Activator.CreateInstance(type);
            bar.Size = new Size(107, 20);
            using var form = Ui.Show(bar);
            ((dynamic)bar).Value = 25;
            // A value of 25 out of the default maximum of 100 fills 25 of the 100 inner columns,
            // which at 13 rows is 325 pixels.
            using var bitmap = new Bitmap(bar.Width, bar.Height);
            bar.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bar.Size));
            // Padding 4, 4, 3, 3 leaves 100 by 13 pixels inside.
            Assert.Equal(25 * 13, Count(bitmap, ((dynamic)bar).BarColour));
        }

        [Theory]
        [MemberData(nameof(ProgressBars))]
        public void ProgressBarSetFromAWorkerLandsOnTheUiThread(Type type)
        {
            dynamic bar = Activator.CreateInstance(type);
            using var form = Ui.Show((Control)bar);
            Label label = ((Control)bar).Controls.OfType<Label>().Single();
            var threads = new List<int>();
            label.TextChanged += (s, e) => threads.Add(Thread.CurrentThread.ManagedThreadId);

            // All three setters run on a worker, yet each change to the label text must be raised
            // on the test's own UI thread.
            Ui.Wait(Task.Run(() => { bar.Maximum = 40; bar.Value = 30; bar.Minimum = 10; }));
            Assert.Equal("30/40", label.Text);
            Assert.Equal(10, bar.Minimum);
            Assert.NotEmpty(threads);
            Assert.All(threads, id => Assert.Equal(Thread.CurrentThread.ManagedThreadId, id));
        }

        /// <summary>
        /// The headers get the keys "files" and "help" so that tests can fetch them by name.
        /// </summary>
        private static TMenuTreeView Tree(out Form form)
        {
            var tree = new TMenuTreeView { Size = new Size(200, 200) };
            tree.Nodes.Add("files", "Files").Nodes.AddRange(new[] { new TreeNode("Open"), new TreeNode("Save") });
            tree.Nodes.Add("help", "Help").Nodes.Add("About");
            form = Ui.Show(tree);
            return tree;
        }

        private static void Click(TMenuTreeView tree, TreeNode node, MouseButtons button = MouseButtons.Left)
        {
            // The press is aimed inside the node's bounds, at half their height.
            var at = node.Bounds;
            Ui.Raise(tree, "OnMouseDown", new MouseEventArgs(button, 1, at.X + 2, at.Y + at.Height / 2, 0));
        }

        [Fact]
        public void MenuTreeViewTogglesHeadersAndSelectsItems()
        {
            var tree = Tree(out var form);
            using (form)
            {
                // A press on a header toggles it without taking the selection, while a press on an
                // item selects it. Assigning SelectedNode = help is refused, so "Save" stays
                // selected.
                TreeNode files = tree.Nodes["files"], help = tree.Nodes["help"];
                Click(tree, files);
                Assert.True(files.IsExpanded);
                Click(tree, files.Nodes[1]);
                Assert.Same(files.Nodes[1], tree.SelectedNode);
                Click(tree, help);
                Assert.True(help.IsExpanded);
                Assert.Same(files.Nodes[1], tree.SelectedNode);
                tree.SelectedNode = help;
                Assert.Same(files.Nodes[1], tree.SelectedNode);
                Click(tree, files);
                Assert.False(files.IsExpanded);
            }
        }

        [Fact]
        public void MenuTreeViewCancelsToggleNotAskedThroughTheClass()
        {
            var tree = Tree(out var form);
            using (form)
            {
                // Expand and Collapse called on a node are undone, while ExpandAll goes through.
                // "help", already open, is closed and reopened by the two presses, and a direct
                // Collapse is still refused.
                TreeNode files = tree.Nodes["files"];
                files.Expand();
                Assert.False(files.IsExpanded);
                tree.ExpandAll();
                Assert.True(files.IsExpanded && tree.Nodes["help"].IsExpanded);
                files.Collapse();
                Assert.True(files.IsExpanded);

                TreeNode help = tree.Nodes["help"];
                Click(tree, help);
                Click(tree, help);
                help.Collapse();
                Assert.True(help.IsExpanded);
            }
        }

        [Fact]
        public void MenuTreeViewClearEmptiesTheImageList()
        {
            var tree = Tree(out var form);
            using (form)
            {
                tree.ImageList.Images.Add("icon", new Bitmap(14, 14));
                tree.Clear();
                Assert.Empty(tree.Nodes);
                Assert.Empty(tree.ImageList.Images);
            }
        }

        [Fact]
        public void MenuTreeViewUnSelectHiddenDropsTheSelectionOfAHiddenCollapse()
        {
            var tree = Tree(out var form);
            using (form)
            {
                TreeNode files = tree.Nodes["files"];
                // With the tree hidden and UnSelectHidden on, the second toggle collapses "files"
                // and drops the selection of "Open" inside it.
                tree.ToggleExpandNode(files);
                Click(tree, files.Nodes[0]);
                tree.Visible = false;
                tree.UnSelectHidden = true;
                tree.ToggleExpandNode(files);
                Assert.False(files.IsExpanded);
                Assert.Null(tree.SelectedNode);
            }
        }

        [Fact]
        public void ReadOnlyRichTextBoxAppendsTrimmedText()
        {
            var box = new TReadOnlyRichTextBox();
            using var form = Ui.Show(box);
            // AddText trims and appends with no break, giving "onetwo". AddLine starts a new line,
            // so "three" stands on its own.
            box.AddText("  one ");
            box.AddText("two ");
            box.AddLine("  three  ");
            Assert.Equal(new[] { "onetwo", "three" }, box.Lines);
            Assert.True(box.ReadOnly);
        }

        [Fact]
        public void VisualContainerSnapsAndKeepsControlsInside()
        {
            var container = new TVisualContainer { Size = new Size(300, 200), SnapToGridSpacing = 20 };
            using var form = Ui.Show(container);
            // Snapping rounds to the nearest multiple of 20, taking 29 to 20 and 31 to 40. A 50 by
            // 30 rectangle at (-15, -30) is pulled to (2, 2). At (290, 190) it goes to (300 - 50 -
            // 2, 200 - 30 - 2) = (248, 168).
            Assert.Equal(new Point(20, 40), container.GetControlPosition(new Rectangle(29, 31, 50, 30)));
            Assert.Equal(new Point(2, 2), container.GetControlPosition(new Rectangle(-15, -30, 50, 30)));
            Assert.Equal(new Point(248, 168), container.GetControlPosition(new Rectangle(290, 190, 50, 30)));
            container.SnapToGridSpacing = 0;
            // With a spacing of 0, the position is kept as given.
            Assert.Equal(new Point(29, 31), container.GetControlPosition(new Rectangle(29, 31, 50, 30)));

            var child = new Label { AutoSize = false, Size = new Size(50, 30), Location = new Point(180, 100) };
            container.Controls.Add(child);
            // Shrinking the container pulls the child in to (200 - 50, 120 - 30) = (150, 90),
            // flush with the edges and with no 2 pixel gap.
            container.Size = new Size(200, 120);
            Application.DoEvents();
            Assert.Equal(new Point(150, 90), child.Location);
        }

        [Fact]
        public void VisualContainerReportsChildrenAddedAndRemoved()
        {
            var container = new TVisualContainer { Size = new Size(300, 200) };
            using var form = Ui.Show(container);
            int changes = 0;
            // There is one change for Controls.Add and one for RemoveControl, which also takes the
            // child out of Controls.
            container.OnHasChanged += (s, e) => changes++;
            var child = new Label();
            container.Controls.Add(child);
            Assert.Equal(1, changes);
            container.RemoveControl(child);
            Assert.Equal(2, changes);
            Assert.Empty(container.Controls);
        }

        [Fact]
        public void VisualContainerGridIsAtLeastTwentyPixels()
        {
            // A size of 8 is raised to the minimum of 20, and the background image is one 20 by 20
            // grid cell.
            var container = new TVisualContainer { BackgroundGridSize = 8 };
            container.InvalidateBackground();
            Assert.Equal(20, container.BackgroundGridSize);
            var cell = (Bitmap)container.BackgroundImage;
            Assert.Equal(new Size(20, 20), cell.Size);
            // The line runs down the cell's last column, x = 19, while the inside of the cell is
            // fully transparent.
            Assert.Equal(container.BackgroundLineColour.ToArgb(), cell.GetPixel(19, 5).ToArgb());
            Assert.Equal(0, cell.GetPixel(5, 5).A);
        }

        [Fact]
        public void VisualContainerDrawsTheSelectionWhileDragging()
        {
            var container = new TVisualContainer { Size = new Size(100, 100) };
            using var form = Ui.Show(container);
            // Paints the container into a white bitmap and returns how many pixels are not white.
            int Drawn()
            {
                using var bitmap = new Bitmap(100, 100);
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    Ui.Raise(container, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 100, 100)));
                }
                return 100 * 100 - Count(bitmap, Color.White);
            }
            Assert.Equal(0, Drawn());
            // Dragging from (50, 40) to (10, 90) spans a 40 by 50 rectangle whose outline alone is
            // about 180 pixels, so more than 100 drawn pixels shows the selection frame.
            Ui.Raise(container, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 40, 0));
            Ui.Raise(container, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10, 90, 0));
            Assert.True(container.SelectionMode);
            Assert.True(Drawn() > 100);
            // Releasing the button ends selection mode, and nothing is painted after that.
            Ui.Raise(container, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 90, 0));
            Assert.False(container.SelectionMode);
            Assert.Equal(0, Drawn());
        }
    }
}
