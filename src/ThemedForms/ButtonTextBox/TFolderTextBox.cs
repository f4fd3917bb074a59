/*
 * A text box with a folder-icon button that opens a folder browser seeded from the current text
 * and writes the chosen path back on OK.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ObveTec.Windows.ThemedForms.ButtonTextBox
{
	public class TFolderTextBox : TButtonTextBox
	{	
		public TFolderTextBox()
		{
			this.Text = string.Empty;
			this.SetIcon("folder");
		}

		#region Properties

		/// <summary>
		/// Created on the first click when null and then reused; a dialog assigned here beforehand
		/// keeps its own description.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FolderBrowserDialog FolderDialog { get; set; } = null;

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
			if (this.FolderDialog == null)
			{
				this.FolderDialog = new FolderBrowserDialog();
				this.FolderDialog.Description = "Choose a directory";
			}

			// Only an existing directory seeds the dialog; otherwise it keeps whatever
			// SelectedPath it had from before.
			if(!string.IsNullOrWhiteSpace(this.Text) && Directory.Exists(this.Text))
			{
				this.FolderDialog.SelectedPath = this.Text;
			}

			if (this.FolderDialog.ShowDialog() == DialogResult.OK)
			{
				this.Text = this.FolderDialog.SelectedPath;
			}
		}
		#endregion
	}
}
