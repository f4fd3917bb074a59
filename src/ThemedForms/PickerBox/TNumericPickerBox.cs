/*
 * A drop-down that lists consecutive integers and maps the selected position to a number by adding
 * minimumValue.
 */
using ObveTec.Windows.Forms;

using System.ComponentModel;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms.PickerBox
{
	public class TNumericPickerBox : TPickerBox
	{
		protected int minimumValue;
		protected int maximumValue = 50;

		public TNumericPickerBox()
		{
			ComboBox.MaxDropDownItems = 10;
			Clear();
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
		public int Value
		{
			// Position plus offset: after Clear(5, 10, 7) the items are 5 to 9, and 7 is held in
			// the combo as 2.
			get { return UIControl.GetValue(ComboBox) + minimumValue; }
			set
			{
				UIControl.SetValue(ComboBox, value - minimumValue);
			}
		}
		#endregion
		#region Functions

		public void Clear()
		{
			// Resets only the offset; the list becomes the single item 0.
			minimumValue = 0;
			UIControl.Clear(ComboBox);
			UIControl.Add(ComboBox, "0");
			UIControl.SetValue(ComboBox, 0);
		}

		public void Clear(int min, int max, int value)
		{
			minimumValue = min;
			maximumValue = max;

			UIControl.Clear(ComboBox);

			// The upper bound is exclusive, so max itself is not listed.
			for (var i = min; i < max; i++)
			{
				UIControl.Add(ComboBox, i.ToString());
			}

			this.Value = value;
		}
		#endregion
	}
}
