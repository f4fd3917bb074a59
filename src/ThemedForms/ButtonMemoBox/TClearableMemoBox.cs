/*
 * A memo box with a trash-icon button whose left click resets the text to ClearedValue; it also
 * exposes the inner memo's wrapping, read-only, scroll bar and line settings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms.ButtonMemoBox
{
	public class TClearableMemoBox : TButtonMemoBox
	{
		/// <summary>
		/// Text restored by the button; null is treated as an empty string when clearing.
		/// </summary>
		[Category("Data")]
		public string ClearedValue { get; set; } = "";

		public TClearableMemoBox()
		{
			this.Text = string.Empty;
			this.SetIcon("trash");
		}

		#region Properties

		 /// <summary>
		 /// Hidden from the designer and IntelliSense, but still forwards to the base image.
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

		/// <summary>
		/// Declared new so the setting reaches the inner MemoBox instead of this container.
		/// </summary>
		[Browsable(true)]
		[Category("Appearance")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new bool WordWrap
        {
			get { return MemoBox.WordWrap; }
			set { MemoBox.WordWrap = value; }
		}

		[Browsable(true)]
		[Category("Appearance")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new bool ReadOnly
		{
			get { return MemoBox.ReadOnly; }
			set { MemoBox.ReadOnly = value; }
		}

		[Browsable(true)]
		[Category("Appearance")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new ScrollBars ScrollBars
        {
			get { return MemoBox.ScrollBars; }
			set { MemoBox.ScrollBars = value; }
		}

		[Category("Data")]
		public string[] Lines
        {
			get { return MemoBox.Lines; }
			set { MemoBox.Lines = value; }
		}
		#endregion

		#region Events
		/// <summary>
		/// Replaces the base button handler; right and middle clicks do nothing.
		/// </summary>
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
