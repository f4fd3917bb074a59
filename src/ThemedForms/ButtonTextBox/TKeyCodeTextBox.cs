/*
 * A read-only text box that records a keyboard shortcut. The first non-modifier key pressed,
 * together with the Ctrl, Alt and Shift state at that moment, is stored in KeyCodeResults and
 * shown as text such as "Ctrl+Shift+K". The side button clears the shortcut. UpdateKeyCode sets a
 * shortcut from code.
 */
using System.Text;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms.ButtonTextBox
{
    public class TKeyCodeTextBox : TButtonTextBox
    {
        public TKeyCodeTextBox()
        {
            Text = string.Empty;
            // With the box read-only, typed characters are not inserted, so only the
            // PreviewKeyDown handler changes the text.
            TextBox.ReadOnly = true;
            TextBox.PreviewKeyDown += textBox1_PreviewKeyDown;

            // The text starts empty rather than showing "None", until a key is recorded or the
            // shortcut is cleared.
            SetIcon("trash");
        }

        public Results KeyCodeResults { get; set; } = new Results();

        #region Events

        private void textBox1_PreviewKeyDown(object? sender, PreviewKeyDownEventArgs e)
        {
            // Bare modifier presses are ignored (Menu is the Alt key), so holding Ctrl keeps
            // waiting for the real key instead of recording "ControlKey".
            if (e.KeyCode == Keys.ControlKey) { return; }
            if (e.KeyCode == Keys.ShiftKey) { return; }
            if (e.KeyCode == Keys.Menu) { return; }

            KeyCodeResults.IsCtrl = e.Control;
            KeyCodeResults.IsAlt = e.Alt;
            KeyCodeResults.IsShift = e.Shift;
            KeyCodeResults.Key = e.KeyCode;

            Text = KeyCodeResults.DisplayText;
        }
        public void UpdateKeyCode(bool isCtrl, bool isAlt, bool isShift, Keys key)
        {
            KeyCodeResults.IsCtrl = isCtrl;
            KeyCodeResults.IsAlt = isAlt;
            KeyCodeResults.IsShift = isShift;
            KeyCodeResults.Key = key;
            Text = KeyCodeResults.DisplayText;
        }
        protected override void button_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) { return; }

            // The button clears the shortcut; Key becomes None, so the text shows "None" rather
            // than going empty.
            KeyCodeResults.Clear();
            Text = KeyCodeResults.DisplayText;
        }

        #endregion

        #region Helpers

        public class Results
        {
            #region Properties

            public bool IsCtrl { get; set; }
            public bool IsAlt { get; set; }
            public bool IsShift { get; set; }

            public Keys Key { get; set; }

            #endregion

            #region Read Only Properties

            /// <summary>
            /// Each modifier is a bit: Alt is 1, Ctrl is 2 and Shift is 4. Ctrl+Shift gives 6.
            /// </summary>
            public int ModifierCode
            {
                get
                {
                    return (IsAlt ? 1 : 0) + (IsCtrl ? 2 : 0) + (IsShift ? 4 : 0);
                }
            }
            public int KeyCode
            {
                get
                {
                    return (int)Key;
                }
            }

            public string DisplayText
            {
                get
                {
                    // The modifiers always come out in the order Ctrl, Shift, Alt, followed by the
                    // Keys enum name. Alt+Ctrl+F5 displays as "Ctrl+Alt+F5".
                    StringBuilder sb = new StringBuilder();

                    if (IsCtrl) { sb.Append("Ctrl+"); }
                    if (IsShift) { sb.Append("Shift+"); }
                    if (IsAlt) { sb.Append("Alt+"); }
                    sb.Append(Key.ToString());

                    return sb.ToString();
                }
            }

            #endregion

            public void Clear()
            {
                IsCtrl = false;
                IsAlt = false;
                IsShift = false;
                Key = Keys.None;
            }
        }
        #endregion
    }
}
