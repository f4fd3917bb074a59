/*
 * Shows the button's ContextMenuStrip at the click point on a left click, after the base click
 * handling runs.
 */
using System.Windows.Forms;

namespace ObveTec.Windows.ThemedForms.Button
{
	public class TMenuButton : TButton
	{

		public TMenuButton()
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
