/*
 * A composite input that places a borderless TextBox and a clickable TImageBox side by side on a
 * fixed 32-pixel-high TUserControl, and raises OnButtonClick when the image is left-clicked or
 * Ctrl+Enter is pressed. InitializeComponent builds both children in the constructor. OnLoad then
 * restyles them, wires their events and lays them out, and OnResize recomputes their positions on
 * every size change. Icons come either through NormalImage and HighlightImage or through SetIcon,
 * which locks them against later changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObveTec.Windows.Forms;
using ObveTec;
using ObveTec.IO;

namespace ObveTec.Windows.ThemedForms
{
	/// <summary>
	/// Interakcyjne pole BOJLERPLEJT
	/// </summary>
	public class TButtonTextBox : TUserControl
	{
		private IContainer components;
		private TextBox textBox1;
		private TImageBox imageBox1;

		protected readonly Padding defaultPadding = new Padding(6, 5, 6, 6);
		protected readonly int defaultHeight = 32;
		/// <summary>
		/// SetIcon clears this flag; while it is false, the NormalImage and HighlightImage setters
		/// discard any value assigned to them.
		/// </summary>
		protected bool allowImageChange = true;

		public TButtonTextBox() : base()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Font = new Font(Font, FontStyle.Regular);
			TabStop = false;
			Height = defaultHeight;

			// Setup
			textBox1.Font = Font;
			textBox1.Cursor = Cursors.Default;
			textBox1.BorderStyle = BorderStyle.None;
			textBox1.HideSelection = false;
			textBox1.Height = textBox1.PreferredHeight;
			PassthroughEvents(textBox1);
			// The image width must be fixed before OnResize runs below, because the text box width
			// is computed from it.
			imageBox1.Width = imageBox1.Height = 18;
			PassthroughEvents(imageBox1);
			imageBox1.MouseClick += new MouseEventHandler(button_MouseClick);
			OnResize(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// TextBox
			textBox1.Left = defaultPadding.Left;
			// With the default width of 128 this gives 128 - 12 (left 6 + right 6) - 18 - 1 = 97,
			// so the text box spans x 6 to 103 and leaves one pixel before the image at x 104.
			textBox1.Width = Width - defaultPadding.Horizontal - imageBox1.Width - 1;
			textBox1.Top = CalcHalf(Height - textBox1.Height);
			// Button
			imageBox1.Left = Width - defaultPadding.Right - imageBox1.Width;
			imageBox1.Top = CalcHalf(Height - imageBox1.Height);
			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			textBox1.Focus();
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			base.OnPreviewKeyDown(e);
			switch(e.KeyCode)
			{
				case Keys.Enter:
				if(e.Control)
				{
					// Ctrl+Enter goes through the same handler as a real click, with this control
					// rather than imageBox1 as the sender.
					button_MouseClick(this, new MouseEventArgs(MouseButtons.Left, 1, default, default, default));
				}
				else if(!e.Control && !e.Shift && !e.Alt)
					AcceptButton?.PerformClick();
				break;
				case Keys.Escape:
				if(!e.Control && !e.Shift && !e.Alt)
					Close();
				break;
			}
		}

		[Browsable(true), Category("Appearance")]
		public Image NormalImage
		{
			get => imageBox1.ImageNormal;
            set
            {
            	if(allowImageChange)
            		imageBox1.ImageNormal = value;
            }
		}

		[Browsable(true), Category("Appearance")]
		public Image HighlightImage
		{
			get => imageBox1.ImageHover;
            set
            {
            	if(allowImageChange)
            		imageBox1.ImageHover = value;
            }
		}

		[Browsable(true), Category("Appearance"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool UseSystemPasswordChar
		{
			get => textBox1.UseSystemPasswordChar;
			set => textBox1.UseSystemPasswordChar = value;
		}

		[Browsable(true), Category("Behavior")]
		public event EventHandler OnButtonClick;

		[Browsable(true), Category("Data"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public new string Text
		{
			get => UIControl.GetText(textBox1, true);
			set => UIControl.SetText(textBox1, value);
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public TextBox TextBox
		{
			get => textBox1;
			set => textBox1 = value;
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public TImageBox ImageBox
		{
			get => imageBox1;
			set => imageBox1 = value;
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new int Height
		{
			get => base.Height;
			// Any assigned value is ignored, and the height is always forced to defaultHeight.
			set => base.Height = defaultHeight;
		}

		public void SetIcon(string name)
		{
			NormalImage = UIcon.GetIcon(name, 16, UIcon.IconState.Idle);
			HighlightImage = UIcon.GetIcon(name, 16, UIcon.IconState.Hover);
			// The flag is cleared only after both images are set, so the assignments above still
			// go through and every later image assignment is dropped.
			allowImageChange = false;
		}

		public void SetTooltipText(ToolTip toolTip, string text)
		{
			toolTip.SetToolTip(imageBox1, text);
		}

		protected virtual void button_MouseClick(object sender, MouseEventArgs e)
		{
			// Right and middle clicks are ignored. The sender is passed on unchanged, so handlers
			// see either imageBox1 or this control.
			if(e.Button == MouseButtons.Left)
				OnButtonClick?.Invoke(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sizes and positions set here are provisional, since OnLoad resets the height to 32 and
		/// OnResize moves both children.
		/// </summary>
		private void InitializeComponent()
		{
			textBox1 = new TextBox();
			imageBox1 = new TImageBox();
			((ISupportInitialize)imageBox1).BeginInit();
			SuspendLayout();
			textBox1.BackColor = SystemColors.Window;
			textBox1.BorderStyle = BorderStyle.None;
			textBox1.HideSelection = false;
			textBox1.Location = new Point(7, 7);
			textBox1.Name = "textBox1";
			textBox1.Size = new Size(68, 16);
			textBox1.TabIndex = 0;
			imageBox1.BackColor = Color.Transparent;
			imageBox1.BackColorHover = Color.Transparent;
			imageBox1.BackColorNormal = Color.Transparent;
			imageBox1.BackgroundImageLayout = ImageLayout.Center;
			imageBox1.ErrorImage = null;
			imageBox1.HoverImage = null;
			imageBox1.Image = null;
			imageBox1.ImageHover = null;
			imageBox1.ImageNormal = null;
			imageBox1.InitialImage = null;
			imageBox1.Location = new Point(107, 4);
			imageBox1.Name = "imageBox1";
			imageBox1.NormalImage = null;
			imageBox1.Size = new Size(18, 18);
			imageBox1.SizeMode = PictureBoxSizeMode.CenterImage;
			imageBox1.TabIndex = 1;
			imageBox1.TabStop = false;
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(imageBox1);
			Controls.Add(textBox1);
			Margin = new Padding(10);
			Name = "TButtonTextBox";
			Padding = new Padding(4, 4, 3, 3);
			Size = new Size(128, 32);
			((ISupportInitialize)imageBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
