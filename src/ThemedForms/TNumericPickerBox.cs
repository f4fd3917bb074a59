/*
 * Drop-down number picker. Clear(min, max, value) fills the combo box with one row for each
 * integer from min up to max - 1, and Value converts between a number and a row offset by
 * subtracting or adding minimumValue. For example, Clear(5, 10, 7) adds "5" to "9" and passes 7 -
 * 5 = 2 to UIControl.SetValue, which is the row holding "7". With min equal to max, no rows are
 * added. The parameterless Clear leaves a single row "0" with minimumValue 0.
 */
using ObveTec.IO;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms
{
    public class TNumericPickerBox : TPickerBox
    {
        //result row is value + minimumValue.

        protected int minimumValue;
        protected int maximumValue = 50;

        public TNumericPickerBox() : base()
        {
            this.ComboBox.MaxDropDownItems = 10;
            this.Clear();
        }

        public ComboBox InnerControl => this.ComboBox;

        public int Value
        {
            get
            {
                return ObveTec.Windows.Forms.UIControl.GetValue(this.ComboBox) + this.minimumValue;
            }
            set
            {
                ObveTec.Windows.Forms.UIControl.SetValue(this.ComboBox, value - this.minimumValue);
            }
        }

        public void Clear()
        {
            this.minimumValue = 0;
            ObveTec.Windows.Forms.UIControl.Clear(this.ComboBox);
            ObveTec.Windows.Forms.UIControl.Add(this.ComboBox, "0");
            ObveTec.Windows.Forms.UIControl.SetValue(this.ComboBox, 0);
        }

        public void Clear(int min, int max, int value)
        {
            this.minimumValue = min;
            this.maximumValue = max;
            ObveTec.Windows.Forms.UIControl.Clear(this.ComboBox);
            for (int i = min; i < max; i++)
            {
                ObveTec.Windows.Forms.UIControl.Add(this.ComboBox, i.ToString());
             }
            this.Value = value;
        }
    }

}
