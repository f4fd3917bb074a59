/*
 * A read-only rich text box used as a scrolling log. It hides the caret whenever it gains focus or
 * is clicked, and it jumps to the end whenever the text changes. AddLine and AddText append
 * trimmed text.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObveTec.Windows.Forms
{
    public class TReadOnlyRichTextBox : RichTextBox
    {
        [DllImport("user32.dll")]
        private static extern int HideCaret(IntPtr hwnd);

        public TReadOnlyRichTextBox()
        {
            this.ReadOnly = true;
            this.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Window);
            this.Cursor = Cursors.Arrow;
            this.HideSelection = true;
            this.WordWrap = false;
            this.DetectUrls = false;

            // Reading Handle creates the window handle, which HideCaret needs.
            HideCaret(Handle);
        }
        protected override void OnEnter(EventArgs e)
        {
            HideCaret(Handle);
        }
        protected override void OnLeave(EventArgs e)
        {
            HideCaret(Handle);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            HideCaret(Handle);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            HideCaret(Handle);

        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            HideCaret(Handle);
        }
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            HideCaret(Handle);

        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (TextLength > 0)
            {
                // The caret is moved to the end and scrolled into view, so the newest text is
                // always visible.
                SelectionStart = TextLength;
                ScrollToCaret();
            }
        }

        public void AddLine(string line)
        {
            // The line break is written before the text, so the first line added to an empty box
            // follows a blank line.
            Text += Environment.NewLine + line.Trim();
        }
        public void AddText(string line)
        {
            Text += line.Trim();
        }
    }
}
