/*
 * A fixed-height TUserControl that hosts a single flat, drop-down-list TC1ComboBox. The
 * constructor styles the combo box, and every resize stretches it across the width. Setup fills it
 * from an enum's names. Enter and Escape pressed without modifiers are forwarded to AcceptButton
 * and Close.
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
	public class TPickerBox : TUserControl
	{
		private IContainer components;
		protected TC1ComboBox comboBox1;

		protected readonly Padding defaultPadding = new Padding(6, 2, 4, 2);
		protected readonly int defaultHeight = 32;

		public TPickerBox() : base()
		{
			InitializeComponent();
			Font = new Font(Font, FontStyle.Regular);
			TabStop = false;
			Height = defaultHeight;
			comboBox1.Font = Font;
			comboBox1.Dock = DockStyle.None;
			comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox1.FlatStyle = FlatStyle.Flat;
			comboBox1.Height = comboBox1.PreferredHeight;
			PassthroughEvents(comboBox1);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Repeats the layout once on load, in addition to the layout done on resize events.
			OnResize(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			comboBox1.Left = defaultPadding.Left;
			// Horizontal padding is 6 + 4 = 10, so the default width of 128 pixels gives a
			// 118-pixel combo box starting at x 6.
			comboBox1.Width = Width - defaultPadding.Horizontal;
			comboBox1.Top = CalcHalf(Height - comboBox1.Height);
			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			comboBox1.Focus();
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

		[Browsable(true), Category("Design"), EditorBrowsable(EditorBrowsableState.Advanced)]
		public TC1ComboBox ComboBox
		{
			get => comboBox1;
			set => comboBox1 = value;
		}

		[Category("Appearance")]
		public int SelectedIndex
		{
			get => comboBox1.SelectedIndex;
			set => comboBox1.SelectedIndex = value;
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new int Height
		{
			get => base.Height;
			// Any assigned value is ignored, and the height always becomes defaultHeight (32).
			set => base.Height = defaultHeight;
		}

		/// <summary>
		/// Items are added as name strings in Enum.GetNames order, and Enum.GetNames throws
		/// ArgumentException if enumType is not an enum type.
		/// </summary>
		public void Setup(Type enumType)
		{
			comboBox1.Items.Clear();
			foreach(var item in Enum.GetNames(enumType))
				comboBox1.Items.Add(item);
			// For an enum with no members the list stays empty and no item is selected.
			if(comboBox1.Items.Count > 0)
				comboBox1.SelectedIndex = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			comboBox1 = new TC1ComboBox();
			SuspendLayout();
			comboBox1.FormattingEnabled = true;
			comboBox1.Location = new Point(4, 4);
			comboBox1.Name = "comboBox1";
			comboBox1.Size = new Size(121, 21);
			comboBox1.TabIndex = 0;
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(comboBox1);
			Name = "PickerBox";
			Padding = new Padding(4, 4, 3, 3);
			Size = new Size(128, 32);
			ResumeLayout(false);
		}
	}
}
