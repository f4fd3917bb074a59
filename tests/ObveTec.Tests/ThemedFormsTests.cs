using ObveTec.Windows.ThemedForms;

namespace ObveTec.Tests
{
    public class ThemedFormsTests
    {
        [Fact]
        public void EnterInATextBoxPressesItsAcceptButton()
        {
            var ok = new TButton { Text = "OK" };
            var text = new TTextBox { AcceptButton = ok };
            using var form = Ui.Show(text, ok);
            int clicks = 0, mouseClicks = 0;
            ok.Click += (s, e) => clicks++;
            ok.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left) mouseClicks++; };
            Ui.Raise(text.TextBox, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Enter));
            Assert.Equal(1, clicks);
            Assert.Equal(1, mouseClicks);
        }
    }
}
