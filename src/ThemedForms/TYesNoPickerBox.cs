/*
 * Two-row drop-down that maps "No" at row 0 and "Yes" at row 1 to a bool. Value reads true only
 * when UIControl reports row 1, and setting it passes 1 for true and 0 for false. The constructor
 * replaces any items the base added and selects "No".
 */
using ObveTec.IO;
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms
{
    public class TYesNoPickerBox : TPickerBox
    {
        public TYesNoPickerBox() : base()
        {
            this.ComboBox.Items.Clear();
            this.ComboBox.Items.AddRange(new object[] { "No", "Yes" });
            if (this.ComboBox.Items.Count > 0)
                this.ComboBox.SelectedIndex = 0;
        }

        public ComboBox InnerControl => this.ComboBox;

        public bool Value
        {
            get
            {
                return ObveTec.Windows.Forms.UIControl.GetValue(this.ComboBox) == 1;
            }
            set
            {
                ObveTec.Windows.Forms.UIControl.SetValue(this.ComboBox, value ? 1 : 0);
            }
        }
    }

}
