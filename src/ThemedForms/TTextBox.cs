/*
 * A TUserControl that wraps one borderless TextBox. The constructor styles the box, defaultPadding
 * keeps it inset horizontally, and every resize places it again vertically. Text, ReadOnly and
 * UseSystemPasswordChar forward to the inner box, and Enter or Escape pressed with no modifiers go
 * to AcceptButton or Close.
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
	public class TTextBox : TUserControl
	{
		private IContainer components;
		private TextBox textBox1;

		protected readonly Padding defaultPadding = new Padding(6, 5, 6, 6);

		public TTextBox() : base()
		{
			InitializeComponent();
			// The inherited defaultMargin is assigned after InitializeComponent has already set
			// Margin.
			defaultMargin = new Padding(10,0,0,10);
			Font = new Font(Font, FontStyle.Regular);
			TabStop = false;
			textBox1.Font = Font;
			textBox1.Cursor = Cursors.Default;
			textBox1.BorderStyle = BorderStyle.None;
			textBox1.HideSelection = false;
			// PreferredHeight is read only after the font is assigned, so the box height follows
			// that font.
			textBox1.Height = textBox1.PreferredHeight;
			PassthroughEvents(textBox1);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			OnResize(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			textBox1.Left = defaultPadding.Left;
			// Horizontal padding is 6 + 6 = 12, so the default width of 128 gives a 116-pixel text
			// box at x 6.
			textBox1.Width = Width - defaultPadding.Horizontal;
			// Unlike the other two themed boxes, this control does not lock its Height, so the
			// vertical placement follows whatever height is set.
			textBox1.Top = CalcHalf(Height - textBox1.Height);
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
			if(!e.Control && !e.Shift && !e.Alt)
			{
				switch(e.KeyCode)
				{
					case Keys.Enter:
						AcceptButton?.PerformClick();
						break;
					case Keys.Escape:
						Close();
						break;
				}
			}
		}

		[Browsable(true), Category("Appearance"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ReadOnly
		{
			get => textBox1.ReadOnly;
			set => textBox1.ReadOnly = value;
		}

		[Browsable(true), Category("Appearance"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool UseSystemPasswordChar
		{
			get => textBox1.UseSystemPasswordChar;
			set => textBox1.UseSystemPasswordChar = value;
		}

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

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			textBox1 = new TextBox();
			SuspendLayout();
			textBox1.BorderStyle = BorderStyle.None;
			textBox1.HideSelection = false;
			textBox1.Name = "textBox1";
			textBox1.Size = new Size(121, 16);
			textBox1.TabIndex = 0;
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(textBox1);
			Margin = new Padding(10);
			Name = "TTextBox";
			Padding = new Padding(4, 4, 3, 3);
			Size = new Size(128, 32);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
