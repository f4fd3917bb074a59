/*
 * A text box with a trash-icon button that, on a left click, sets the text to ClearedValue, or to
 * an empty string when that is null.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms.ButtonTextBox
{
	public class TClearableTextBox : TButtonTextBox
	{
		[Category("Data")]
		public string ClearedValue { get; set; } = "";

		public TClearableTextBox()
		{
			this.Text = string.Empty;
			this.SetIcon("trash");
		}

		#region Properties

		/// <summary>
		/// Kept out of the property grid and IntelliSense; gets and sets still pass through to the
		/// base.
		/// </summary>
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
			if (e.Button == MouseButtons.Left)
			{
				this.Text = this.ClearedValue ?? string.Empty;
			}
		}
		#endregion
	}
}
