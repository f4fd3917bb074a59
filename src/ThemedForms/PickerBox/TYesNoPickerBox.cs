/*
 * A two-item drop-down mapping No and Yes to a bool, starting on No.
 */
using ObveTec.Windows.Forms;

using System.ComponentModel;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms.PickerBox
{
	public class TYesNoPickerBox : TPickerBox
	{
		public TYesNoPickerBox()
		{
			this.ComboBox.Items.Clear();
			// Order matters: index 0 is No and index 1 is Yes, matching the Value mapping.
			this.ComboBox.Items.AddRange(new string[] { "No", "Yes" });

			if (this.ComboBox.Items.Count > 0) this.ComboBox.SelectedIndex = 0;
		}

		#region Properties

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Windows.Forms.TC1ComboBox ComboBox
		{
			get { return base.ComboBox; }
			set => base.ComboBox = value;
		}

		[Browsable(true)]
		[Category("Data")]
		public bool Value
		{
			// Any value other than 1 reads as false.
			get { return UIControl.GetValue(ComboBox) == 1; }
			set { UIControl.SetValue(ComboBox, (value ? 1 : 0)); }
		}
		#endregion

		#region Functions

		#endregion
	}
}
