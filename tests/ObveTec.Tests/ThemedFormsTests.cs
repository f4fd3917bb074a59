/*
 * Tests the themed WinForms controls by putting them on a shown form and raising their protected
 * handlers by name. The tests check clicks, text, border colours and the values the controls take
 * from dialogs. Several tests are theories over two types with the same name in different
 * namespaces, and expect both to behave the same. The dialog callbacks fill in the dialog's
 * controls and return the caption of the button to press. Forms that a test expects Escape to
 * close are made with OnForm and are not disposed by the test.
 */
using System.Reflection;
using ObveTec.Windows.Forms;
using ObveTec.Windows.ThemedForms;

namespace ObveTec.Tests
{
    public class ThemedFormsTests
    {
        /// <summary>
        /// BringToFront keeps the control above anything else on the form, and DoEvents processes
        /// the pending window messages before the test goes on.
        /// </summary>
        private static Form OnForm(Control control)
        {
            var form = Ui.Show();
            form.Controls.Add(control);
            control.BringToFront();
            Application.DoEvents();
            return form;
        }

        private static void Key(Control control, Keys keys) => Ui.Raise(control, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(keys));

        /// <summary>
        /// Clicks the box's image button once at (1,1), with the left button unless another is
        /// given.
        /// </summary>
        private static void ClickButtonOf(TButtonTextBox box, MouseButtons button = MouseButtons.Left) =>
            Ui.Raise(box.ImageBox, "OnMouseClick", new MouseEventArgs(button, 1, 1, 1, 0));

        [Fact]
        public void EnterInATextBoxPressesItsAcceptButton()
        {
            var ok = new TButton { Text = "OK" };
            var text = new TTextBox { AcceptButton = ok };
            using var form = Ui.Show(text, ok);
            int clicks = 0, mouseClicks = 0;
            ok.Click += (s, e) => clicks++;
            ok.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left) mouseClicks++; };
            // Enter in the inner text box must raise both Click and a left MouseClick on the
            // AcceptButton, once each.
            Ui.Raise(text.TextBox, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Enter));
            Assert.Equal(1, clicks);
            Assert.Equal(1, mouseClicks);
            // With Shift held, Enter must not press the AcceptButton again.
            Key(text.TextBox, Keys.Enter | Keys.Shift);
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void UserControlBorderFollowsTheState()
        {
            var control = new TButton();
            using var form = Ui.Show(control);
            // The private style object is fetched only once, so every later assertion relies on
            // the control updating this same object rather than replacing it.
            var style = (TUserControl.ThemeStyle)typeof(TUserControl).GetField("styleActive", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
            Color Raise(string method, EventArgs args)
            {
                Ui.Raise(control, method, args);
                return style.BorderColour;
            }
            // Losing focus first puts the border in a known state.
            Assert.Equal(CurrentTheme.BorderColour, Raise("OnLostFocus", EventArgs.Empty));
            Assert.Equal(CurrentTheme.HoverBorderColour, Raise("OnMouseEnter", EventArgs.Empty));
            Assert.Equal(CurrentTheme.BorderColour, Raise("OnMouseLeave", EventArgs.Empty));
            Assert.Equal(CurrentTheme.HoverBorderColour, Raise("OnGotFocus", EventArgs.Empty));
            Assert.Equal(CurrentTheme.BorderColour, Raise("OnLostFocus", EventArgs.Empty));
            // Pressing and releasing the mouse keep the hover colour, and only leaving the control
            // brings back the normal border.
            Assert.Equal(CurrentTheme.HoverBorderColour, Raise("OnMouseDown", Ui.LeftClick));
            Assert.Equal(CurrentTheme.HoverBorderColour, Raise("OnMouseUp", Ui.LeftClick));
            Assert.Equal(CurrentTheme.BorderColour, Raise("OnMouseLeave", EventArgs.Empty));
        }

        [Fact]
        public void UserControlEnterOrSpaceRaisesALeftMouseClick()
        {
            var control = new TUserControl();
            using var form = Ui.Show(control);
            var buttons = new List<MouseButtons>();
            control.MouseClick += (s, e) => buttons.Add(e.Button);
            Key(control, Keys.Enter);
            Key(control, Keys.Space);
            Key(control, Keys.Space | Keys.Control);
            Key(control, Keys.Enter | Keys.Alt);
            // Plain Enter and plain Space each give one left click, while Ctrl+Space and Alt+Enter
            // give none.
            Assert.Equal(new[] { MouseButtons.Left, MouseButtons.Left }, buttons.ToArray());
        }

        [Fact]
        public void EscapeClosesOnlyAParentForm()
        {
            var loose = new TTextBox();
            // A text box with no parent form must take Escape without failing.
            Key(loose.TextBox, Keys.Escape);
            var nested = new TTextBox();
            using var other = Ui.Show(nested);
            Key(nested.TextBox, Keys.Escape);
            // The form from Ui.Show is expected to stay visible after Escape, unlike the one from
            // OnForm below.
            Assert.True(other.Visible);

            var text = new TTextBox();
            var form = OnForm(text);
            // Ctrl+Escape must not close the form, but plain Escape must close it.
            Key(text.TextBox, Keys.Escape | Keys.Control);
            Assert.True(form.Visible);
            Key(text.TextBox, Keys.Escape);
            // Either outcome counts, whether the form was disposed or only hidden.
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void TextBoxTrimsItsTextAndSetsReadOnly()
        {
            var text = new TTextBox { Text = "  value  ", ReadOnly = true };
            using var form = Ui.Show(text);
            // The text set with spaces is trimmed, and ReadOnly is passed on to the inner text
            // box.
            Assert.Equal("value", text.Text);
            Assert.True(text.TextBox.ReadOnly);
        }

        [Fact]
        public void ButtonTextBoxRaisesOnButtonClickForALeftClickOrCtrlEnter()
        {
            var ok = new TButton();
            var box = new TButtonTextBox { Text = "  typed ", AcceptButton = ok };
            var form = OnForm(box);
            int buttonClicks = 0, accepted = 0;
            box.OnButtonClick += (s, e) => buttonClicks++;
            ok.Click += (s, e) => accepted++;
            Assert.Equal("typed", box.Text);

            // A right click is ignored, while a left click and Ctrl+Shift+Enter each raise
            // OnButtonClick, giving 2.
            ClickButtonOf(box, MouseButtons.Right);
            Assert.Equal(0, buttonClicks);
            ClickButtonOf(box);
            Key(box.TextBox, Keys.Enter | Keys.Control | Keys.Shift);
            Assert.Equal(2, buttonClicks);
            // Alt+Enter does nothing, and plain Enter presses the AcceptButton, giving one
            // acceptance without another button click.
            Key(box.TextBox, Keys.Enter | Keys.Alt);
            Key(box.TextBox, Keys.Enter);
            Assert.Equal(1, accepted);
            Assert.Equal(2, buttonClicks);

            Key(box.TextBox, Keys.Escape);
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void ButtonTextBoxSetIconLocksTheImages()
        {
            var box = new TButtonTextBox { NormalImage = new Bitmap(2, 2) };
            // After SetIcon, both setters are ignored: the image is not replaced, and a null
            // HighlightImage leaves an image in place.
            box.SetIcon("folder");
            var icon = box.NormalImage;
            box.NormalImage = new Bitmap(2, 2);
            box.HighlightImage = null;
            Assert.Same(icon, box.NormalImage);
            Assert.NotNull(box.HighlightImage);
        }

        [Fact]
        public void ClearableTextBoxesPutTheirClearedValueBack()
        {
            var old = new TClearableTextBox { Text = "old" };
            var current = new Windows.ThemedForms.ButtonTextBox.TClearableTextBox { Text = "new", ClearedValue = "default" };
            using var form = Ui.Show(old, current);
            // Right and middle clicks leave both texts as they were.
            ClickButtonOf(old, MouseButtons.Right);
            ClickButtonOf(current, MouseButtons.Middle);
            Assert.Equal(new[] { "old", "new" }, new[] { old.Text, current.Text });
            ClickButtonOf(old);
            ClickButtonOf(current);
            // The TClearableTextBox in ObveTec.Windows.ThemedForms clears to an empty string, and
            // the one in ButtonTextBox restores its ClearedValue.
            Assert.Equal(new[] { "", "default" }, new[] { old.Text, current.Text });
        }

        [Theory]
        [InlineData(typeof(TKeyCodeTextBox))]
        [InlineData(typeof(Windows.ThemedForms.ButtonTextBox.TKeyCodeTextBox))]
        public void KeyCodeTextBoxRecordsAKeyWithItsModifiers(Type type)
        {
            var box = (TButtonTextBox)Activator.CreateInstance(type);
            // Casting to dynamic reaches KeyCodeResults and UpdateKeyCode, which TButtonTextBox
            // itself does not declare.
            dynamic keyBox = box;
            using var form = Ui.Show(box);
            Assert.True(box.TextBox.ReadOnly);
            // F5 with Ctrl and Shift gives the text "Ctrl+Shift+F5" and a ModifierCode of 6.
            Key(box.TextBox, Keys.F5 | Keys.Control | Keys.Shift);
            Assert.Equal("Ctrl+Shift+F5", box.Text);
            Assert.Equal(6, (int)keyBox.KeyCodeResults.ModifierCode);
            // A modifier key pressed on its own must not replace the combination already recorded.
            Key(box.TextBox, Keys.ControlKey | Keys.Control);
            Key(box.TextBox, Keys.ShiftKey | Keys.Shift);
            Key(box.TextBox, Keys.Menu | Keys.Alt);
            Assert.Equal("Ctrl+Shift+F5", box.Text);

            ClickButtonOf(box, MouseButtons.Right);
            Assert.Equal("Ctrl+Shift+F5", box.Text);
            // A right click keeps the combination, and a left click resets it to "None".
            ClickButtonOf(box);
            Assert.Equal("None", box.Text);

            // This call must give "Ctrl+Alt+A", a ModifierCode of 3 and the key code of A.
            keyBox.UpdateKeyCode(true, true, false, Keys.A);
            Assert.Equal("Ctrl+Alt+A", box.Text);
            Assert.Equal(3, (int)keyBox.KeyCodeResults.ModifierCode);
            Assert.Equal((int)Keys.A, (int)keyBox.KeyCodeResults.KeyCode);
        }

        /// <summary>
        /// Builds a root holding a.txt and a "sub" folder holding a.txt and b.txt. The copy of
        /// a.txt in each folder lets the dialog tests move the starting folder by changing the text
        /// alone.
        /// </summary>
        private static string TempTree()
        {
            var root = Path.Combine(Path.GetTempPath(), "obvetec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "a");
            File.WriteAllText(Path.Combine(root, "sub", "a.txt"), "a");
            File.WriteAllText(Path.Combine(root, "sub", "b.txt"), "b");
            return root;
        }

        [Theory]
        [InlineData(typeof(TOpenFileTextBox), "Open", "b.txt")]
        [InlineData(typeof(Windows.ThemedForms.ButtonTextBox.TOpenFileTextBox), "Open", "b.txt")]
        [InlineData(typeof(Windows.ThemedForms.ButtonTextBox.TSaveFileTextBox), "Save", "new.txt")]
        public void FileTextBoxPicksAFileThroughItsDialog(Type type, string okButton, string chosen)
        {
            var root = TempTree();
            var box = (TButtonTextBox)Activator.CreateInstance(type);
            box.Text = Path.Combine(root, "a.txt");
            using var form = Ui.Show(box);
            string lookIn = null;

            // After Cancel, the text keeps its earlier path.
            Ui.Answer(dialog => "Cancel");
            ClickButtonOf(box);
            Assert.Equal(Path.Combine(root, "a.txt"), box.Text);

            box.Text = Path.Combine(root, "sub", "a.txt");
            Ui.Answer(dialog =>
            {
                // The dialog's look-in box must show "sub", so the dialog opens in the folder of
                // the current text.
                lookIn = dialog.Controls.Cast<Control>().First(c => c.GetType().Name == "DirComboBox").Text;
                // The topmost combo box whose exact type is ComboBox gets the chosen name. For
                // Save the name is new.txt, which does not exist yet.
                dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = chosen;
                return okButton;
            });
            ClickButtonOf(box);
            Assert.Equal("sub", lookIn);
            Assert.Equal(Path.Combine(root, "sub", chosen), box.Text);
            Directory.Delete(root, true);
        }

        private static TreeNode FindFolder(TreeNodeCollection nodes, string path)
        {
            foreach (TreeNode node in nodes)
            {
                var real = (string)node.GetType().GetProperty("RealPath").GetValue(node);
                if (real == path) return node;
                // Trimming the trailing '/' and adding one back makes "x/" and "x" both match as a
                // prefix of "x/y".
                if (node.Level == 0 || real == "MyComputer://" || path.StartsWith(real.TrimEnd('/') + "/"))
                {
                    node.Expand();
                    var found = FindFolder(node.Nodes, path);
                    if (found != null) return found;
                }
            }
            return null;
        }

        [Theory]
        [InlineData(typeof(TFolderTextBox))]
        [InlineData(typeof(Windows.ThemedForms.ButtonTextBox.TFolderTextBox))]
        public void FolderTextBoxPicksAFolderThroughItsDialog(Type type)
        {
            var root = TempTree();
            var box = (TButtonTextBox)Activator.CreateInstance(type);
            box.Text = root;
            using var form = Ui.Show(box);
            Assert.NotNull(box.ImageBox.Image);
            string startsIn = null;

            Ui.Answer(dialog => "Cancel");
            ClickButtonOf(box);
            Assert.Equal(root, box.Text);

            Ui.Answer(dialog =>
            {
                // Read while the dialog is open, so it captures the folder the dialog started in,
                // which must be the box's text.
                startsIn = ((dynamic)box).FolderDialog.SelectedPath;
                var tree = dialog.Controls.OfType<TreeView>().Single();
                // Selecting the "sub" node and answering OK must put that folder in the box.
                tree.SelectedNode = FindFolder(tree.Nodes, Path.Combine(root, "sub"));
                return "OK";
            });
            ClickButtonOf(box);
            Assert.Equal(root, startsIn);
            Assert.Equal(Path.Combine(root, "sub"), box.Text);
            Directory.Delete(root, true);
        }

        [Fact]
        public void PickerBoxListsAnEnumAndHandlesEnterAndEscape()
        {
            var ok = new TButton();
            var picker = new TPickerBox { AcceptButton = ok };
            var form = OnForm(picker);
            int accepted = 0;
            ok.Click += (s, e) => accepted++;
            // Setup with an enum lists its names in declaration order and selects the first.
            picker.Setup(typeof(DayOfWeek));
            Assert.Equal(Enum.GetNames(typeof(DayOfWeek)), picker.ComboBox.Items.Cast<string>());
            Assert.Equal(0, picker.SelectedIndex);

            // Ctrl+Enter must not press the AcceptButton, and plain Enter presses it once.
            Key(picker.ComboBox, Keys.Enter | Keys.Control);
            Key(picker.ComboBox, Keys.Enter);
            Assert.Equal(1, accepted);
            Key(picker.ComboBox, Keys.Escape);
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Theory]
        [InlineData(typeof(TNumericPickerBox))]
        [InlineData(typeof(Windows.ThemedForms.PickerBox.TNumericPickerBox))]
        public void NumericPickerBoxListsItsRangeWithTheMinimumOffset(Type type)
        {
            var picker = (TPickerBox)Activator.CreateInstance(type);
            dynamic numeric = picker;
            using var form = Ui.Show(picker);
            Assert.Equal(new[] { "0" }, picker.ComboBox.Items.Cast<string>());
            Assert.Equal(0, (int)numeric.Value);

            // The arguments 5, 9 and 7 list 5 to 8, leaving out 9. The value 7 sits at index 7 - 5
            // = 2, because the index is the value less the minimum.
            numeric.Clear(5, 9, 7);
            Assert.Equal(new[] { "5", "6", "7", "8" }, picker.ComboBox.Items.Cast<string>());
            Assert.Equal(2, picker.SelectedIndex);
            Assert.Equal(7, (int)numeric.Value);
            numeric.Value = 8;
            Assert.Equal("8", picker.ComboBox.SelectedItem);

            // Clear with no arguments goes back to the single row "0".
            numeric.Clear();
            Assert.Equal(new[] { "0" }, picker.ComboBox.Items.Cast<string>());
        }

        [Theory]
        [InlineData(typeof(TYesNoPickerBox))]
        [InlineData(typeof(Windows.ThemedForms.PickerBox.TYesNoPickerBox))]
        public void YesNoPickerBoxMapsValueToTheYesOrNoRow(Type type)
        {
            var picker = (TPickerBox)Activator.CreateInstance(type);
            dynamic yesNo = picker;
            using var form = Ui.Show(picker);
            // Starts as false, and setting the value selects the "Yes" or "No" row.
            Assert.False((bool)yesNo.Value);
            yesNo.Value = true;
            Assert.Equal("Yes", picker.ComboBox.SelectedItem);
            Assert.True((bool)yesNo.Value);
            yesNo.Value = false;
            Assert.Equal("No", picker.ComboBox.SelectedItem);
        }

        /// <summary>
        /// The side buttons are told apart only by their Name.
        /// </summary>
        private static TImageBox SideButton(TCommon2ListBox list, string name) => list.Controls.OfType<TImageBox>().Single(b => b.Name == name);

        private static void Click(TImageBox button) => Ui.Raise(button, "OnMouseClick", Ui.LeftClick);

        /// <summary>
        /// xUnit creates a new instance for each test, so both counters start at zero.
        /// </summary>
        private int adds, edits;

        private TCommon2ListBox Common2(out Form form, out ContextMenuStrip menu)
        {
            var list = new TCommon2ListBox();
            list.Items.AddRange(new object[] { "a", "b", "c" });
            form = Ui.Show(list);
            list.OnAdd += (s, e) => adds++;
            list.OnEdit += (s, e) => edits++;
            // The context menu is a private field, read through reflection so the tests can look
            // at it and use its items.
            menu = (ContextMenuStrip)typeof(TCommon2ListBox).GetField("contextMenuStrip1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            return list;
        }

        [Fact]
        public void Common2ListBoxSideButtonsAddEditRemoveAndMove()
        {
            var list = Common2(out var form, out var menu);
            using (form)
            {
                Click(SideButton(list, "imageBox1"));
                Assert.Equal(1, adds);
                // Edit is not raised while nothing is selected, and a right click on the button
                // does not raise it either.
                Click(SideButton(list, "imageBox2"));
                Assert.Equal(0, edits);
                list.ListBox.SelectedIndex = 1;
                Click(SideButton(list, "imageBox2"));
                Assert.Equal(1, edits);
                Ui.Raise(SideButton(list, "imageBox2"), "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                Assert.Equal(1, edits);

                // With "b" at index 1, imageBox3 moves it up to give b, a, c. Then imageBox4 twice
                // moves it down to the end, giving a, c, b.
                Click(SideButton(list, "imageBox3"));
                Assert.Equal(new object[] { "b", "a", "c" }, list.Items.Cast<object>());
                Click(SideButton(list, "imageBox4"));
                Click(SideButton(list, "imageBox4"));
                Assert.Equal(new object[] { "a", "c", "b" }, list.Items.Cast<object>());
                // imageBox6 removes the selected "b", and imageBox5 opens the context menu.
                Click(SideButton(list, "imageBox6"));
                Assert.Equal(new object[] { "a", "c" }, list.Items.Cast<object>());

                Click(SideButton(list, "imageBox5"));
                Assert.True(menu.Visible);
                menu.Close();
            }
        }

        [Fact]
        public void Common2ListBoxMenuItemsAndKeys()
        {
            var list = Common2(out var form, out var menu);
            using (form)
            {
                void Choose(string text) => menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();

                list.ListBox.SelectedIndex = 1;
                // Copy appends a copy of the selected "b" at the end.
                Choose("&Copy");
                Assert.Equal(new object[] { "a", "b", "c", "b" }, list.Items.Cast<object>());
                list.ListBox.SelectedIndex = 2;
                // The selected "c" goes to the top, and stays selected, so Move To Bottom then
                // sends it to the end.
                Choose("Move To &Top");
                Assert.Equal(new object[] { "c", "a", "b", "b" }, list.Items.Cast<object>());
                Choose("Move To &Bottom");
                Assert.Equal(new object[] { "a", "b", "b", "c" }, list.Items.Cast<object>());
                Choose("&Add");
                Choose("&Edit");
                Ui.Raise(list.ListBox, "OnKeyDown", new KeyEventArgs(Keys.Insert));
                Ui.Raise(list.ListBox, "OnKeyDown", new KeyEventArgs(Keys.F2));
                Ui.Raise(list.ListBox, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                // The Add menu item and Insert give 2 adds. The Edit menu item, F2 and a double
                // click give 3 edits.
                Assert.Equal(2, adds);
                Assert.Equal(3, edits);
                Choose("Remove A&ll");
                Assert.Empty(list.Items);
                // With the list empty, F2 raises no edit.
                Ui.Raise(list.ListBox, "OnKeyDown", new KeyEventArgs(Keys.F2));
                Assert.Equal(3, edits);
            }
        }

        [Theory]
        [InlineData(typeof(TMenuButton))]
        [InlineData(typeof(Windows.ThemedForms.Button.TMenuButton))]
        public void MenuButtonShowsItsMenuOnALeftClick(Type type)
        {
            var button = (TButton)Activator.CreateInstance(type);
            using var form = Ui.Show(button);
            // A left click before any menu is assigned must not throw.
            Ui.Raise(button, "OnMouseClick", Ui.LeftClick);
            var menu = new ContextMenuStrip();
            menu.Items.Add("item");
            button.ContextMenuStrip = menu;
            // A middle click must not show the menu, and a left click must show it.
            Ui.Raise(button, "OnMouseClick", new MouseEventArgs(MouseButtons.Middle, 1, 1, 1, 0));
            Assert.False(menu.Visible);
            Ui.Raise(button, "OnMouseClick", Ui.LeftClick);
            Assert.True(menu.Visible);
            menu.Close();
        }
    }
}
