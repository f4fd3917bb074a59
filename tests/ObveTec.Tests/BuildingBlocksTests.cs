/*
 * Exercises the small pieces the themed controls rest on: the hover swap of TImageBox, TButton
 * clicks through its label and through Enter, and the clear button of TClearableMemoBox. It also
 * covers UIControl calls on the double progress item and the log box, both from the UI thread and
 * from a worker thread, and the icon names UIcon must resolve.
 */
using ObveTec.IO;
using ObveTec.Windows.Forms;
using ObveTec.Windows.ThemedForms;
using ObveTec.Windows.ThemedForms.ButtonMemoBox;

namespace ObveTec.Tests
{
    /// <summary>
    /// The parts the other controls are built from: image box, button, memo box, double progress
    /// bar, log box and icon set.
    /// </summary>
    public class BuildingBlocksTests
    {
        [Fact]
        public void ImageBoxSwapsToTheHoverImageWhileTheMouseIsOver()
        {
            var box = new Windows.ThemedForms.ButtonTextBox.TClearableTextBox();
            using var form = Ui.Show(box);
            var button = box.ImageBox;
            Assert.Same(box.NormalImage, button.Image);
            Ui.Raise(button, "OnMouseEnter", EventArgs.Empty);
            Assert.Same(box.HighlightImage, button.Image);
            // Without two distinct images, the Same checks around this line would pass even if no
            // swap happened.
            Assert.NotSame(box.NormalImage, box.HighlightImage);
            Ui.Raise(button, "OnMouseLeave", EventArgs.Empty);
            Assert.Same(box.NormalImage, button.Image);
        }

        [Fact]
        public void ButtonClicksThroughItsLabelAndThroughEnter()
        {
            var button = new TButton { Text = "OK" };
            using var form = Ui.Show(button);
            var label = (Label)button.Controls[0];
            Assert.Equal("OK", label.Text);
            int clicks = 0, mouseClicks = 0;
            button.Click += (s, e) => clicks++;
            button.MouseClick += (s, e) => mouseClicks++;
            // One label click must count once as Click and once as MouseClick, not twice.
            Ui.Raise(label, "OnClick", EventArgs.Empty);
            Ui.Raise(label, "OnMouseClick", Ui.LeftClick);
            Assert.Equal(1, clicks);
            Assert.Equal(1, mouseClicks);

            Assert.True(button.CanFocus && button.CanSelect);
            // Enter adds a second MouseClick; Click is not checked after it.
            Ui.Raise(button, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Enter));
            Assert.Equal(2, mouseClicks);
        }

        [Fact]
        public void ClearableMemoBoxButtonPutsTheClearedValueBack()
        {
            var memo = new TClearableMemoBox { Text = "line one\r\nline two", ClearedValue = "none" };
            using var form = Ui.Show(memo);
            Assert.True(memo.MemoBox.Multiline);
            var button = memo.Controls.OfType<TImageBox>().Single();
            // A right click leaves the text alone; only the left click puts ClearedValue back.
            Ui.Raise(button, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
            Assert.Equal("line one\r\nline two", memo.Text);
            Ui.Raise(button, "OnMouseClick", Ui.LeftClick);
            Assert.Equal("none", memo.Text);
        }

        [Fact]
        public void SetValueDrivesBothBarsOfADoubleProgressFromAWorkerThread()
        {
            var progress = new TToolStripDblProgress();
            var strip = new StatusStrip();
            strip.Items.Add(progress);
            using var form = Ui.Show();
            form.Controls.Add(strip);
            Application.DoEvents();

            var worker = Task.Run(() =>
            {
                // Bar 1 gets the range 0 to 10 with value 25, which is clamped to 10. Bar 2 gets 5
                // to 50 with no value, then value 1, which is clamped up to the minimum of 5.
                UIControl.SetValue(progress, 1, 0, 10, 25);
                UIControl.SetValue(progress, 2, 5, 50);
                UIControl.SetValue(progress, 2, 1);
            });
            Ui.Wait(worker);
            Assert.Equal(new[] { 0, 10, 10 }, new[] { progress.Minimum1, progress.Maximum1, progress.Value1 });
            Assert.Equal(new[] { 5, 50, 5 }, new[] { progress.Minimum2, progress.Maximum2, progress.Value2 });

            UIControl.SetValue(progress, 1, 4);
            Assert.Equal(4, progress.Value1);

            // Moving from 20..30 to 0..10 puts the new maximum below the old minimum, yet the
            // result still comes out at 0, 10 and 5.
            UIControl.SetValue(progress, 1, 20, 30, 25);
            UIControl.SetValue(progress, 1, 0, 10, 5);
            Assert.Equal(new[] { 0, 10, 5 }, new[] { progress.Minimum1, progress.Maximum1, progress.Value1 });
        }

        [Fact]
        public void AddLineAppendsATrimmedLineToAReadOnlyRichTextBox()
        {
            var log = new TReadOnlyRichTextBox();
            using var form = Ui.Show(log);
            UIControl.AddLine(log, "  first ");
            Ui.Wait(Task.Run(() => UIControl.AddLine(log, "second")));
            // The leading empty line shows that AddLine puts a line break before its text even in
            // an empty box, and the spaces around " first " are trimmed.
            Assert.Equal(new[] { "", "first", "second" }, log.Lines);
        }

        [Theory]
        [InlineData("trash")]
        [InlineData("folder")]
        [InlineData("file")]
        [InlineData("plus-circle")]
        [InlineData("edit-2-circle")]
        [InlineData("minus-circle")]
        [InlineData("arrow-up-circle")]
        [InlineData("arrow-down-circle")]
        [InlineData("menu_circle")]
        public void GetIconFindsEveryButtonIconIdleAndHover(string name)
        {
            // Each name must give a Bitmap both when idle at the default size and on hover at size
            // 16.
            Assert.IsType<Bitmap>(UIcon.GetIcon(name, UIcon.IconState.Idle));
            Assert.IsType<Bitmap>(UIcon.GetIcon(name, 16, UIcon.IconState.Hover));
        }

        [Fact]
        public void GetIconFindsTheTreeTrianglesAndNothingForAnUnknownName()
        {
            Assert.NotNull(UIcon.GetIcon("triangle-down-6", 16, UIcon.IconState.Idle));
            Assert.NotNull(UIcon.GetIcon("triangle-right-6", 16, UIcon.IconState.Idle));
            // An unknown name gives null, not an exception.
            Assert.Null(UIcon.GetIcon("no-such-icon", UIcon.IconState.Idle));
        }
    }
}
