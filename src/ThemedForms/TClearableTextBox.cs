/*
 * Text box with a trash icon button that empties the text on a left click and ignores other mouse
 * buttons. The icons are set in the constructor. The image and inner-control properties are
 * redeclared with new so they can carry attributes that hide them from the designer's property
 * grid and from IntelliSense. Each of them just passes through to the base member.
 */
using ObveTec.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms {
    public class TClearableTextBox : TButtonTextBox
    {
        public TClearableTextBox() : base()
        {
            this.NormalImage = UIcon.GetIcon("trash", 16, UIcon.IconState.Idle);
            this.HighlightImage = UIcon.GetIcon("trash", 16, UIcon.IconState.Hover);
            this.Text = string.Empty;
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
            // The text is set to empty rather than null, the same state the constructor starts
            // with.
            this.Text = string.Empty;
		}


	}
}
