/*
 * A text box whose button opens a file picker and puts the chosen path into the text. If no dialog
 * has been supplied, one is created on the first click and then reused on later clicks.
 */
using System.ComponentModel;

namespace ObveTec.Windows.ThemedForms.ButtonTextBox
{
    public class TOpenFileTextBox : TButtonTextBox
    {
        public TOpenFileTextBox()
        {
            Text = string.Empty;
            SetIcon("file");
        }
        /// <summary>
        /// A caller can supply a dialog that is already configured. The default title and filter
        /// are applied only to a dialog created here.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public OpenFileDialog? FileDialog { get; set; }

        /// <summary>
        /// The image properties are hidden from the designer and from code completion, while the
        /// base images are still read and written.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Drawing.Image NormalImage
        {
            get
            {
                return base.NormalImage;
            }
            set
            {
                base.NormalImage = value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Drawing.Image HighlightImage
        {
            get
            {
                return base.HighlightImage;
            }
            set
            {
                base.HighlightImage = value;
            }
        }

        #region Events

        protected override void button_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) { return; }

            if (FileDialog == null)
            {
                FileDialog = new OpenFileDialog();
                FileDialog.Title = "Choose a file";
                FileDialog.Filter = "All files|*";
            }

            // The dialog opens in the folder of the current path only when the text names an
            // existing file. Otherwise it keeps its previous or default folder.
            if (!string.IsNullOrWhiteSpace(Text) && File.Exists(Text))
            {
                FileDialog.InitialDirectory = Path.GetDirectoryName(Text);

            }
            DialogResult result = FileDialog.ShowDialog();
            // If the dialog is cancelled, the text keeps its previous path.
            if (result == DialogResult.OK)
            {
                Text = FileDialog.FileName;
            }
        }
        #endregion
    }
}
