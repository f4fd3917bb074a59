using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ObveTec.Drawing
{
    /// <summary>
    /// A rectangle with rounded corners, inset by half the border width so a pen of that width
    /// stays inside the given bounds.
    /// </summary>
    public class Rectangoid
    {
        protected RectangleF bounds;
        protected float radius;

        public Rectangoid(Rectangle bounds, int radius, int borderWidth)
        {
            float inset = borderWidth / 2f;
            // Width - 1 and Height - 1 put the far edges on the last visible pixel.
            this.bounds = new RectangleF(bounds.X + inset, bounds.Y + inset,
                Math.Max(0, bounds.Width - 1 - borderWidth), Math.Max(0, bounds.Height - 1 - borderWidth));
            this.radius = Math.Max(0, Math.Min(radius, Math.Min(this.bounds.Width, this.bounds.Height) / 2));
        }

        public GraphicsPath ToGraphicsPath()
        {
            var path = new GraphicsPath();
            if (this.radius <= 0)
            {
                path.AddRectangle(this.bounds);
                return path;
            }

            float diameter = this.radius * 2;
            path.AddArc(this.bounds.Left, this.bounds.Top, diameter, diameter, 180, 90);
            path.AddArc(this.bounds.Right - diameter, this.bounds.Top, diameter, diameter, 270, 90);
            path.AddArc(this.bounds.Right - diameter, this.bounds.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddArc(this.bounds.Left, this.bounds.Bottom - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
