using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms
{
	/// <summary>
	/// Themed button: a framed label showing Text. It takes focus, so Enter and Space reach
	/// TUserControl's keyboard click.
	/// </summary>
	public class TButton : TUserControl
	{
		private IContainer components;
		private Label label1;

		public TButton() : base()
		{
			InitializeComponent();
			SetStyle(ControlStyles.Selectable, true);
			TabStop = true;
			// The label covers the whole control, so its clicks, mouse and focus go to the button.
			PassthroughEvents(label1);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			label1.Text = Text;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			SuspendLayout();
			label1.BackColor = Color.Transparent;
			label1.Dock = DockStyle.Fill;
			label1.Name = "label1";
			label1.TabIndex = 0;
			label1.TextAlign = ContentAlignment.MiddleCenter;
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(label1);
			Name = "TButton";
			Padding = new Padding(4, 4, 3, 3);
			Size = new Size(128, 32);
			ResumeLayout(false);
		}
	}
}
