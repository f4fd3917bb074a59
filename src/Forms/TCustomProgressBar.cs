using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObveTec.Windows.Forms
{
    /// <summary>
    /// Custom user control that represents an adjustable progress,
    /// This component is threadsafe.
    /// </summary>
    public class TCustomProgressBar : ThemedForms.TUserControl
    {
        protected int minimum = 0;
        protected int maximum = 100;
        protected int value = 50;

        [Category("Appearance"), Browsable(true)]
        public System.Drawing.Color BarColour { set; get; } = System.Drawing.Color.FromArgb(158, 225, 249);

        public TCustomProgressBar()
        {
            this.InitializeComponent();
            this.Padding = new Padding(0);
        }

        /// <summary>
        /// Gets or sets the minimum value allowed for this field,
        /// The value cannot go below this value.
        /// </summary>
        /// <returns>The minimum value.</returns>
        [Category("Data"), Browsable(true)]
        public int Minimum
        {
            get { return minimum; }
            set
            {
                // Setters marshal to the UI thread with a blocking Invoke, so a background caller
                // waits until the change is applied.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => { this.SetMinimum(value); }));
                }
                else
                {
                    this.SetMinimum(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value allowed for this field,
        /// The value cannot go above this value.
        /// </summary>
        /// <returns>The maximum value.</returns>
        [Category("Data"), Browsable(true)]
        public int Maximum
        {
            get { return maximum; }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => { this.SetMaximum(value); }));
                }
                else
                {
                    this.SetMaximum(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value to the progress,
        /// if The value is outside of the boundaries it's clamped to them.
        /// </summary>
        /// <returns>The progress value.</returns>
        [Category("Data"), Browsable(true)]
        public int Value
        {
            get { return value; }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => { this.SetValue(value); }));
                }
                else
                {
                    this.SetValue(value);
                }
            }
        }

        [Category("Appearance"), Browsable(true)]
        public System.Drawing.Color BarTextColour
        {
            get { return this.label3.ForeColor; }
            set { this.label3.ForeColor = value; }
        }

        /// <summary>
        /// Raises the <see cref="Control.OnPaint"/> event. This method is not called if the control's Visible property
        /// is set to false.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // DisplayRectangle excludes the padding (4, 4, 3, 3), so the bar is drawn inside that
            // margin.
            var boundary = this.DisplayRectangle;

            var graphics = e.Graphics;
            // No fill is drawn at zero, and Maximum is always above zero when this branch runs,
            // because Value is clamped to Maximum.
            if (this.Value > 0)
            {
                // The fill width scales with Value against Maximum and ignores Minimum; for
                // example, width 800, Maximum 100 and Value 25 fill 200 pixels.
                decimal progress = decimal.Divide(boundary.Width, this.Maximum) * this.Value;

                boundary.Width = (int)Math.Round(progress);
                using var brush = new System.Drawing.SolidBrush(this.BarColour);
                graphics.FillRectangle(brush, boundary);
            }
        }

        /// <summary>
        /// Resets the progress to initial value.
        /// </summary>
        public void Reset(int value)
        {
            // Minimum and Value are reset before Maximum is set, so the new Maximum is never
            // clamped up to an old, larger Minimum.
            this.Minimum = 0;
            this.Value = 0;
            this.Maximum = value;
        }

        /// <summary>
        /// Called automatically when the progress adjusts.
        /// </summary>
        protected void UpdateText()
        {
			UIControl.SetText(this.label3, string.Format("{0}/{1}", this.Value.ToString(), this.Maximum.ToString()));
        }

        /// <summary>
        /// Sets the minimum thread safely.
        /// Called in UI and background thread safe version.
        /// </summary>
        /// <param name="value"></param>
        protected void SetMinimum(int value)
        {
            // The minimum is clamped to 0..Maximum, and Value is pulled up to it through the
            // setter before the field changes.
            int tempValue = value;

            if (tempValue < 0) { tempValue = 0; }
            if (tempValue > this.Maximum) { tempValue = this.Maximum; }

            if (this.Value < tempValue)
            {
                this.Value = tempValue;
            }
            if (this.value > this.Maximum)
            {
                this.value = this.Maximum;
            }

            this.minimum = tempValue;
            this.UpdateText();
            this.Invalidate();
        }

        /// <summary>
        /// Sets the maximum thread safely.
        /// Called in UI and background thread safe version.
        /// </summary>
        /// <param name="value"></param>
        protected void SetMaximum(int value)
        {
            // The maximum is kept at least 0 and at least Minimum, and Value is lowered to it
            // before the field changes.
            int tempValue = value;

            if (tempValue < 0) { tempValue = 0; }
            if (tempValue < this.Minimum) { tempValue = this.Minimum; }

            if (this.Value > tempValue)
            {
                this.Value = tempValue;
            }
            if (this.value < this.Minimum)
            {
                this.value = this.Minimum;
            }
            this.maximum = tempValue;
            this.UpdateText();
            this.Invalidate();
        }

        /// <summary>
        /// Sets the value thread safely.
        /// Called in UI and background thread safe version.
        /// </summary>
        /// <param name="value"></param>
        protected void SetValue(int value)
        {
            // Value is clamped to Minimum..Maximum; for example, 150 with maximum 100 is stored as
            // 100.
            int tempValue = value;

            if (tempValue < this.Minimum) { tempValue = this.Minimum; }
            if (tempValue > this.Maximum) { tempValue = this.Maximum; }

            // The field is written directly because this already runs on the UI thread; calling
            // the property setter here would recurse.
            this.value = tempValue;
            this.UpdateText();
            this.Invalidate();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label3;

        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(4, 4);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(803, 47);
            this.label3.TabIndex = 144;
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // ProgressBarInner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ProgressBarInner";
            this.Padding = new System.Windows.Forms.Padding(4, 4, 3, 3);
            this.Size = new System.Drawing.Size(810, 54);
            this.ResumeLayout(false);

        }
    }

}
