/*
 * A themed progress bar that paints a filled bar proportional to Value and shows "Value/Maximum"
 * in a label that fills the control. Minimum, Maximum and Value are kept in order, with 0 ≤
 * Minimum ≤ Value ≤ Maximum. Each setter marshals onto the UI thread and then calls a Set helper,
 * which clamps the value, refreshes the label text and requests a repaint.
 */
namespace ObveTec.Windows.Forms
{
    public partial class TC1ProgressBar : ThemedForms.TUserControl
    {
        protected int minimum = 0;
        protected int maximum = 100;
        protected int value = 50;

        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Browsable(true)]
        public Color BarColour { get; set; } = Color.FromArgb(158, 225, 249);

        public TC1ProgressBar()
        {
            InitializeComponent();
            // This overrides the padding set by the designer, so DisplayRectangle, and with it the
            // bar, spans the whole client area.
            this.Padding = new Padding(0);
        }

        #region Properties

        [System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true)]
        public int Minimum
        {
            get { return minimum; }
            set
            {
                // Invoke blocks the calling thread until the UI thread has applied the change, so
                // the getter returns the new value right after the set.
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => { SetMinimum(value); }));
                    return;
                }
                SetMinimum(value);
            }
        }
        [System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true)]
        public int Maximum
        {
            get { return maximum; }
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => { SetMaximum(value); }));
                    return;
                }
                SetMaximum(value);
            }
        }

        [System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true)]
        public int Value
        {
            get { return value; }
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => { SetValue(value); }));
                    return;
                }
                SetValue(value);
            }
        }

        /// <summary>
        /// The colour is passed straight through to the label that shows the counts.
        /// </summary>
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Browsable(true)]
        public Color BarTextColour
        {
            get { return label3.ForeColor; }
            set { label3.ForeColor = value; }
        }

        #endregion

        #region Events

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle rect = this.DisplayRectangle;
            var graphics = e.Graphics;

            // The Value > 0 check means Maximum is also at least 1 here, so the division below is
            // never by zero.
            if (Value > 0)
            {
                // The width is scaled by Value over Maximum. With a width of 800, Maximum 100 and
                // Value 50, the bar is 400 pixels wide.
                var width = (decimal)rect.Width / Maximum * Value;
                rect.Width = (int)Math.Round(width);

                using var brush = new SolidBrush(BarColour);
                graphics.FillRectangle(brush, rect);
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Minimum and Value go to 0 before Maximum is set, so the new maximum is clamped only
        /// against 0. Reset(10) leaves 0/10.
        /// </summary>
        public void Reset(int value)
        {
            this.Minimum = 0;
            this.Value = 0;
            this.Maximum = value;
        }
        #endregion

        #region Helpers

        protected void UpdateText()
        {
            UIControl.SetText(label3, $"{Value.ToString()}/{Maximum.ToString()}");
        }
        protected void SetMinimum(int value)
        {
            var newMin = value;

            if (newMin < 0) { newMin = 0; }
            if (newMin > Maximum) { newMin = Maximum; }

            // This goes through the Value setter and SetValue. The new minimum is above the old
            // one here, so the clamp inside SetValue keeps it.
            if (Value < newMin) { Value = newMin; }
            if (this.value > Maximum) { this.value = Maximum; }

            minimum = newMin;
            UpdateText();
            Invalidate();
        }
        protected void SetMaximum(int value)
        {
            var newMax = value;

            // A negative maximum becomes 0, and it is then raised to Minimum if needed, so Maximum
            // never falls below Minimum.
            if (newMax < 0) { newMax = 0; }
            if (newMax < Minimum) { newMax = Minimum; }


            if (Value > newMax) { Value = newMax; }
            if (this.value < Minimum) { this.value = Minimum; }
            maximum = newMax;
            UpdateText();
            Invalidate();
        }
        protected void SetValue(int value)
        {
            var newValue = value;

            if (newValue < Minimum) { newValue = Minimum; }
            if (newValue > Maximum) { newValue = Maximum; }

            this.value = newValue;
            UpdateText();
            Invalidate();
        }
        #endregion
    }
}
