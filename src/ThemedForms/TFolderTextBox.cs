/*
 * Text box whose folder icon button opens a folder browser and writes the chosen path into the
 * text. FolderDialog can be supplied by the caller before the first click. If it is still null on
 * the first left click, one is created with a description and reused after that. The current text
 * becomes the dialog's starting selection when it names an existing directory, and only an OK
 * result writes back. The image and inner-control properties are redeclared with new to hide them
 * from the designer and IntelliSense, and they pass straight through to the base.
 */
using ObveTec.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms {
    public class TFolderTextBox : TButtonTextBox
    {
        public TFolderTextBox() : base()
        {
            this.NormalImage = UIcon.GetIcon("folder", 16, UIcon.IconState.Idle);
            this.HighlightImage = UIcon.GetIcon("folder", 16, UIcon.IconState.Hover);

            this.Text = string.Empty;
        }

        public FolderBrowserDialog FolderDialog { get; set; }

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

			if (this.FolderDialog == null)
			{
				this.FolderDialog = new FolderBrowserDialog();
                this.FolderDialog.Description = "Choose a directory";
			}

            // If the text is blank, whitespace, or not an existing directory, SelectedPath keeps
            // whatever the dialog last held, so a reused dialog reopens at its previous choice.
            if (!string.IsNullOrWhiteSpace(this.Text))
            {
                if (System.IO.Directory.Exists(this.Text))
                {
                    this.FolderDialog.SelectedPath = this.Text;
                }
            }

            if (this.FolderDialog.ShowDialog() == DialogResult.OK)
            {
                this.Text = this.FolderDialog.SelectedPath;
            }
		}


	}
}
