using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObveTec.Windows.Forms
{
    /// <summary>
    /// Tool strip item showing two progress bars one above the other; each holds its value inside
    /// its own range as TC1ProgressBar does. A maximum set below a bar's minimum takes the minimum
    /// down with it, so setting Maximum then Minimum reaches any new range.
    /// </summary>
    public class TToolStripDblProgress : ToolStripControlHost
    {
        protected TC1ProgressBar progressBar1 = new TC1ProgressBar { Dock = DockStyle.Top, Height = 10, AutoScaleMode = AutoScaleMode.None };
        protected TC1ProgressBar progressBar2 = new TC1ProgressBar { Dock = DockStyle.Fill, AutoScaleMode = AutoScaleMode.None };

        public TToolStripDblProgress() : base(new Panel())
        {
            // A panel has no preferred size of its own, so the item keeps a fixed one.
            this.AutoSize = false;
            this.Size = new Size(160, 20);
            this.Control.Controls.Add(this.progressBar2);
            this.Control.Controls.Add(this.progressBar1);
        }

        [Category("Data")]
        public int Minimum1 { get { return this.progressBar1.Minimum; } set { this.progressBar1.Minimum = value; } }

        [Category("Data")]
        public int Maximum1 { get { return this.progressBar1.Maximum; } set { if (value < this.progressBar1.Minimum) this.progressBar1.Minimum = value; this.progressBar1.Maximum = value; } }

        [Category("Data")]
        public int Value1 { get { return this.progressBar1.Value; } set { this.progressBar1.Value = value; } }

        [Category("Data")]
        public int Minimum2 { get { return this.progressBar2.Minimum; } set { this.progressBar2.Minimum = value; } }

        [Category("Data")]
        public int Maximum2 { get { return this.progressBar2.Maximum; } set { if (value < this.progressBar2.Minimum) this.progressBar2.Minimum = value; this.progressBar2.Maximum = value; } }

        [Category("Data")]
        public int Value2 { get { return this.progressBar2.Value; } set { this.progressBar2.Value = value; } }
    }
}
