/*
 * A multi-line text box with a small image button at its top right. OnResize places both children
 * from defaultPadding, and focus given to the control moves on to the text box. Text is read and
 * written through UIControl. SetIcon loads both button images and then locks them. Button clicks
 * go to the virtual button_MouseClick, which is empty here, for subclasses to act on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObveTec.Windows.Forms;
using ObveTec.IO;

namespace ObveTec.Windows.ThemedForms
{
	/// <summary>
	/// Multi-line text box with an 18 by 18 icon button at its top right; unlike TButtonTextBox
	/// its height is free.
	/// </summary>
	public class TButtonMemoBox : TUserControl
	{
		private IContainer components;
		private TextBox memoBox1;
		private TImageBox imageBox1;

		/// <summary>
		/// Only OnResize reads this, to place the children; it is separate from the control's
		/// Padding.
		/// </summary>
		protected readonly Padding defaultPadding = new Padding(6, 5, 6, 6);
		protected bool allowImageChange = true;

		public TButtonMemoBox() : base()
		{
			InitializeComponent();
			PassthroughEvents(memoBox1);
			PassthroughEvents(imageBox1);
			imageBox1.MouseClick += new MouseEventHandler(button_MouseClick);
		}

		/// <summary>
		/// At the designed 128 by 64, the button lands at left 128 - 6 - 18 = 104 and top 5. The
		/// memo sits at (6, 5) with width 104 - 6 - 1 = 97 and height 64 - 11 = 53, the same
		/// figures InitializeComponent sets.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Button
			imageBox1.Left = Width - defaultPadding.Right - imageBox1.Width;
			imageBox1.Top = defaultPadding.Top;
			// Memo fills the rest, leaving a one pixel gap before the button.
			memoBox1.Left = defaultPadding.Left;
			memoBox1.Top = defaultPadding.Top;
			memoBox1.Width = imageBox1.Left - defaultPadding.Left - 1;
			memoBox1.Height = Height - defaultPadding.Vertical;
			Invalidate();
		}

		/// <summary>
		/// Focus passes on so that typing lands in the text box.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			memoBox1.Focus();
		}

		[Browsable(true), Category("Appearance")]
		public Image NormalImage
		{
			get => imageBox1.ImageNormal;
			set
			{
				// Once SetIcon has run, later assignments to either image are dropped.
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

		[Browsable(true), Category("Data"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public new string Text
		{
			get => UIControl.GetText(memoBox1, true);
			set => UIControl.SetText(memoBox1, value);
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public TextBox MemoBox
		{
			get => memoBox1;
			set => memoBox1 = value;
		}

		public void SetIcon(string name)
		{
			NormalImage = UIcon.GetIcon(name, 16, UIcon.IconState.Idle);
			HighlightImage = UIcon.GetIcon(name, 16, UIcon.IconState.Hover);
			// The lock is set after both assignments so that they still get through; a second
			// SetIcon call is itself dropped.
			allowImageChange = false;
		}

		protected virtual void button_MouseClick(object sender, MouseEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			memoBox1 = new TextBox();
			imageBox1 = new TImageBox();
			((ISupportInitialize)imageBox1).BeginInit();
			SuspendLayout();
			memoBox1.BorderStyle = BorderStyle.None;
			memoBox1.HideSelection = false;
			memoBox1.Multiline = true;
			memoBox1.Location = new Point(6, 5);
			memoBox1.Name = "memoBox1";
			memoBox1.Size = new Size(97, 53);
			memoBox1.TabIndex = 0;
			imageBox1.BackColor = Color.Transparent;
			imageBox1.Location = new Point(104, 5);
			imageBox1.Name = "imageBox1";
			imageBox1.Size = new Size(18, 18);
			imageBox1.SizeMode = PictureBoxSizeMode.CenterImage;
			imageBox1.TabIndex = 1;
			imageBox1.TabStop = false;
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(imageBox1);
			Controls.Add(memoBox1);
			Name = "TButtonMemoBox";
			Padding = new Padding(4, 4, 3, 3);
			Size = new Size(128, 64);
			((ISupportInitialize)imageBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
