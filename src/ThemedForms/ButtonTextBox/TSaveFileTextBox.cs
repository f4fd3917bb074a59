/*
 * A text box with a file-icon button that opens a save dialog and, on OK, puts the chosen file
 * name into the text.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms.ButtonTextBox
{
	public class TSaveFileTextBox : TButtonTextBox
	{
		public TSaveFileTextBox()
		{
			this.Text = string.Empty;
			this.SetIcon("file");
		}

		#region Properties

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SaveFileDialog FileDialog { get; set; } = null;

		 [Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Image NormalImage
		{
			get { return base.NormalImage; }
			set { base.NormalImage = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Image HighlightImage
		{
			get { return base.HighlightImage; }
			set { base.HighlightImage = value; }
		}
		#endregion
		#region Events
		protected override void button_MouseClick(object sender, MouseEventArgs e)
		{
			// Only the left button opens the dialog.
			if (e.Button != MouseButtons.Left) return;

			// The dialog is built lazily once and reused, so a caller-assigned dialog keeps its
			// own title and filter.
			if (this.FileDialog == null)
			{
				this.FileDialog = new SaveFileDialog();
				this.FileDialog.Title = "Choose a file";
				this.FileDialog.Filter = "All files|*";
			}

			// A path is used only if the file already exists, and then only its folder seeds the
			// dialog, not its name.
			if (!string.IsNullOrWhiteSpace(this.Text) && File.Exists(this.Text))
			{
				this.FileDialog.InitialDirectory = Path.GetDirectoryName(this.Text);
			}

			if (this.FileDialog.ShowDialog() == DialogResult.OK)
			{
				this.Text = this.FileDialog.FileName;
			}
		}
		#endregion
	}
}
