/*
 * Read-only text box that records a keyboard shortcut. Pressing a key while it has focus stores
 * that key and the held Ctrl, Alt and Shift states in KeyCodeResults, then shows them as text such
 * as "Ctrl+Shift+F5". The trash button clears the stored shortcut, and UpdateKeyCode sets one from
 * code. KeyCodeResults is the state these paths share: the key handler, the button and
 * UpdateKeyCode each write to it and then refresh Text from its DisplayText.
 */
using ObveTec.IO;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms {
    public class TKeyCodeTextBox : TButtonTextBox
    {
        public class Results
        {
            public bool IsCtrl { get; set; }
            public bool IsAlt { get; set; }
            public bool IsShift { get; set; }
            public Keys Key { get; set; }

            /// <summary>
            /// The modifiers are packed as bit flags: Alt is 1, Ctrl is 2 and Shift is 4. So
            /// Ctrl+Shift gives 2 + 4 = 6, and no modifiers gives 0.
            /// </summary>
            public int ModifierCode { get { return (this.IsAlt ? 1 : 0) + (this.IsCtrl ? 2 : 0) + (this.IsShift ? 4 : 0); } }
            /// <summary>
            /// This is the numeric value of the Keys member, for example 65 for Keys.A.
            /// </summary>
            public int KeyCode { get { return (int)this.Key; } }

            /// <summary>
            /// Modifiers are written in the fixed order Ctrl, Shift, Alt, whatever order they were
            /// pressed in, followed by the key's enum name. After Clear the key is Keys.None, so
            /// the text reads "None" rather than empty.
            /// </summary>
            public string DisplayText
            {
                get
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    if (this.IsCtrl)
                    {
                        stringBuilder.Append("Ctrl+");
                    }
                    if (this.IsShift)
                    {
                        stringBuilder.Append("Shift+");
                    }
                    if (this.IsAlt)
                    {
                        stringBuilder.Append("Alt+");
                    }
                    stringBuilder.Append(this.Key.ToString());
                    return stringBuilder.ToString();
                }
            }

            public void Clear()
            {
                this.IsCtrl = false;
                this.IsAlt = false;
                this.IsShift = false;
                this.Key = Keys.None;
            }
        }

        public TKeyCodeTextBox()
            : base()
		{
            this.NormalImage = UIcon.GetIcon("trash", 16, UIcon.IconState.Idle);
            this.HighlightImage = UIcon.GetIcon("trash", 16, UIcon.IconState.Hover);

			this.Text = string.Empty;
			// Read-only stops keystrokes from being typed into the box, so its text comes only
			// from the shortcut code, while PreviewKeyDown still fires for each key.
			this.InnerTextBox.ReadOnly = true;
            this.InnerTextBox.PreviewKeyDown += textBox1_PreviewKeyDown;
		}

        public Results KeyCodeResults { get; set; } = new Results();

		private void textBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// A modifier pressed on its own (ControlKey, ShiftKey, or Menu, which is Alt) returns
			// early, so holding Ctrl does not overwrite the stored shortcut. The record is made
			// when the next non-modifier key arrives, with the held modifiers read from that
			// event.
			if (e.KeyCode == Keys.ControlKey)
			{
				return;
			}
			if (e.KeyCode == Keys.ShiftKey)
			{
				return;
			}
			if (e.KeyCode == Keys.Menu)
			{
				return;
			}
			this.KeyCodeResults.IsCtrl = e.Control;
			this.KeyCodeResults.IsAlt = e.Alt;
			this.KeyCodeResults.IsShift = e.Shift;
			this.KeyCodeResults.Key = e.KeyCode;
			this.Text = this.KeyCodeResults.DisplayText;
		}

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Drawing.Image NormalImage
        {
            get { return base.NormalImage; }
            set { base.NormalImage = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Drawing.Image HighlightImage
        {
            get { return base.HighlightImage; }
            set { base.HighlightImage = value; }

        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ObveTec.Windows.Forms.TImageBox InnerImageBox
        {
            get { return base.ImageBox; }
            set { base.ImageBox = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new TextBox InnerTextBox
        {
            get { return base.TextBox; }
            set { base.TextBox = value; }
        }

        protected override void button_MouseClick(object sender, MouseEventArgs e) 
        {
            if (e.Button != MouseButtons.Left)
                return;

            this.KeyCodeResults.Clear();
			this.Text = this.KeyCodeResults.DisplayText;
		}

		/// <summary>
		/// Unlike the key handler, this does not skip modifier keys, so any Keys value can be
		/// stored here.
		/// </summary>
		public void UpdateKeyCode(bool isCtrl, bool isAlt, bool isShift, Keys key)
		{
			this.KeyCodeResults.IsCtrl = isCtrl;
			this.KeyCodeResults.IsAlt = isAlt;
			this.KeyCodeResults.IsShift = isShift;
			this.KeyCodeResults.Key = key;
			this.Text = this.KeyCodeResults.DisplayText;
		}

	}
}
