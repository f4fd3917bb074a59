/*
 * Button that shows its ContextMenuStrip at the click point on a left click, after the base click
 * handling has run, and acts as a plain button when no strip is set.
 */
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms
{
    public class TMenuButton : TButton
    {
        public TMenuButton():base()
        {
           
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                if (this.ContextMenuStrip != null)
                    this.ContextMenuStrip.Show(this, e.Location);
            }
        }

       
    }

}
