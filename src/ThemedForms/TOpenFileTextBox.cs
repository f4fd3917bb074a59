/*
 * Text box whose file icon button opens an open-file dialog and writes the chosen file name into
 * the text. FileDialog can be supplied by the caller. If it is null at the first left click, one
 * is created with a title and an all-files filter and then reused. When the box already names an
 * existing file, the dialog starts in that file's folder; otherwise InitialDirectory stays as it
 * was. Cancelling leaves the text unchanged, and the image and inner-control properties are
 * redeclared with new only to hide them from the designer.
 */
using ObveTec.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms {
    public class TOpenFileTextBox : TButtonTextBox
    {
        public TOpenFileTextBox() : base()
        {
            this.NormalImage = UIcon.GetIcon("file", 16, UIcon.IconState.Idle);
            this.HighlightImage = UIcon.GetIcon("file", 16, UIcon.IconState.Hover);

			this.Text = string.Empty;
        }

        public OpenFileDialog FileDialog { get; set; }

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

			if (this.FileDialog == null)
			{
				this.FileDialog = new OpenFileDialog();
                this.FileDialog.Title = "Choose a file";
                this.FileDialog.Filter = "All files|*";
			}

            if (!string.IsNullOrWhiteSpace(this.Text))
            {
                if (System.IO.File.Exists(this.Text))
                {
                    // For a text of C:\data\a.txt, the dialog opens in C:\data.
                    this.FileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.Text);
                }
            }

            if (this.FileDialog.ShowDialog() == DialogResult.OK)
            {
                this.Text = this.FileDialog.FileName;
            }
		}

  
	}
}
