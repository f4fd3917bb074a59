/*
 * A container control that draws a one-pixel border, the connection paths held in
 * controlGroupPaths, and a dashed rubber-band rectangle while the left mouse button is dragged.
 * Mouse down stores the drag anchor and turns on SelectionMode, each mouse move rebuilds the
 * rectangle and repaints, and mouse up or focus loss ends the drag. Every paint first calls
 * InvalidateControlGroups, so an override of that method must refill the path list before it is
 * drawn. Adding or removing a child raises OnHasChanged. InvalidateBackground builds a tiled grid
 * image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace ObveTec.Windows.Forms
{
    /// <summary>
    /// Contains Control(s) and allows you to visually connect your controls using lines
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design",typeof(IDesigner))]
    public class TVisualContainer : UserControl
    {
        /// <summary>
        /// Background Grid Size
        /// </summary>
        public int BackgroundGridSize { get; set; } = 64;

        /// <summary>
        /// Background Grid line width
        /// </summary>
        public int BackgroundLineWidth { get; set; } = 1;

        /// <summary>
        /// Background Grid line colour
        /// </summary>
        public Color BackgroundLineColour { get; set; } = Color.FromArgb(168, 180, 173);

        /// <summary>
        /// Background Grid line width
        /// </summary>
        protected int gridLineWidth = 1;

        /// <summary>
        /// Canvas border colour
        /// </summary>
        protected Color borderColour = Color.Black;

        /// <summary>
        /// Default pen
        /// </summary>
        protected Pen normalLinePen = new(Color.Black, 5);

        /// <summary>
        /// List of connected control Connection line points
        /// </summary>
        protected List<List<PointF>> controlGroupPaths = new();
        /// <summary>
        /// Drag anchor set on left mouse down; selectionArea is the normalized rectangle built from
        /// it and the current pointer, in client coordinates.
        /// </summary>
        private Point selectionAreaStart;
        private Rectangle selectionArea;

        public TVisualContainer()
        {
            // Every mouse move during a drag invalidates the whole control, so double buffering
            // keeps the repaint from flickering.
            DoubleBuffered = true;
            // GenerateBackgroundGrid makes a single grid cell, and tiling repeats it across the
            // control to form the full grid.
            BackgroundImageLayout = ImageLayout.Tile;
        }

        /// <summary>
        /// Snapto grid spacing
        /// </summary>
        public int SnapToGridSpacing { get; set; }

        /// <summary>
        /// Tooltip object
        /// </summary>
        public ToolTip ToolTip { get; set; }

        /// <summary>
        /// Draw connection lines as curves
        /// </summary>
        public bool UseCurvedLine { get; set; }

        /// <summary>
        /// Sets selection mode state
        /// </summary>
        public bool SelectionMode { get; set; }

        /// <summary>
        /// A public delegate field, not an event; HasChanged invokes it with null arguments.
        /// </summary>
        public EventHandler OnHasChanged;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            HasChanged();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            HasChanged();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            //Draw border
            {
                Graphics g = e.Graphics;
                using Pen borderPen = new(borderColour);
                // Coordinates stop at Width - 1 and Height - 1 because those are the last visible
                // pixels; the fifth point closes the outline.
                g.DrawLines(borderPen, new[] {
                    new Point(0, 0),
                    new Point(Width - 1, 0),
                    new Point(Width - 1, Height - 1),
                    new Point(0, Height - 1),
                    new Point(0, 0)
                });
            }

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (SelectionMode)
            {
                // Min and Max keep the width and height positive whatever way the user drags, e.g.
                // anchor (50,40) and pointer (10,70) give a rectangle at (10,40) sized 40 by 30.
                Point selectFrom = new(
                               Math.Min(selectionAreaStart.X, e.X),
                               Math.Min(selectionAreaStart.Y, e.Y)
                       );
                Point selectTo = new(
                               Math.Max(selectionAreaStart.X, e.X),
                               Math.Max(selectionAreaStart.Y, e.Y)
                       );
                selectionArea = new(selectFrom.X, selectFrom.Y, selectTo.X - selectFrom.X, selectTo.Y - selectFrom.Y);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;

            // Runs before the loop, so the list is rebuilt on every paint rather than kept between
            // paints.
            InvalidateControlGroups();
            foreach (List<PointF> points in controlGroupPaths)
            {
                if (UseCurvedLine)
                {
                    g.DrawCurve(normalLinePen, points.ToArray());
                }
                else
                {
                    // DrawLines needs at least two points in each path.
                    g.DrawLines(normalLinePen, points.ToArray());
                }
            }

            if (SelectionMode)
            {
                Pen selectionPen = new(Color.FromArgb(52, 52, 119))
                {
                    DashCap = DashCap.Round,
                    Width = 0.8f,
                    DashPattern = new float[] { 4, 1 }
                };
                g.DrawRectangle(selectionPen, selectionArea);
                selectionPen.Dispose();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only the left button starts a drag, and only when none is already in progress.
            if (e.Button == MouseButtons.Left && !SelectionMode)
            {
                SelectionMode = true;
                selectionAreaStart = e.Location;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (SelectionMode)
            {
                SelectionMode = false;
                Invalidate();
            }
        }


        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            //Update location of children

            if (!AutoScroll)
            {
                // When the container shrinks, children are pulled back so their right and bottom
                // edges fit, e.g. width 300 and a 100-wide child at Left 250 moves to Left 200; a
                // child wider than the container gets a negative position.
                Controls.OfType<Control>().ToList().ForEach(x =>
                {
                    x.Location = new Point(Math.Min(x.Left, Width - x.Width), Math.Min(x.Top, Height - x.Height));
                });
            }


            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            if (SelectionMode)
            {
                SelectionMode = false;
                Invalidate();
            }
        }

        /// <summary>
        /// Snaps to the grid first, then clamps inside the control. With spacing 16, X 37 gives
        /// 37/16 = 2.3125, rounded to 2, so 32; decimal Math.Round sends midpoints to the even
        /// value, so 40/16 = 2.5 also gives 32. A negative coordinate becomes the 2-pixel margin,
        /// while exactly 0 is kept; the clamp can leave the result off the grid.
        /// </summary>
        public Point GetControlPosition(Rectangle blockShape)
        {
            int margin = 2;

            Point newLocation = blockShape.Location;

            if (SnapToGridSpacing > 0)
            {
                newLocation.X = (int)(Math.Round(newLocation.X / (decimal)SnapToGridSpacing) * SnapToGridSpacing);
                newLocation.Y = (int)(Math.Round(newLocation.Y / (decimal)SnapToGridSpacing) * SnapToGridSpacing);
            }

            if (newLocation.X < 0)
                newLocation.X = margin;
            if (newLocation.Y < 0)
                newLocation.Y = margin;
            if (newLocation.X > Width - blockShape.Width)
                newLocation.X = Width - blockShape.Width - margin;
            if (newLocation.Y > Height - blockShape.Height)
                newLocation.Y = Height - blockShape.Height - margin;

            return newLocation;
        }

        /// <summary>
        /// Calls the OnHasChanged event
        /// </summary>
        public void HasChanged()
        {
            OnHasChanged?.Invoke(this, null);
        }

        /// <summary>
        /// Removes a Control from Element
        /// </summary>
        /// <param name="sender"></param>
        public void RemoveControl(Control sender)
        {
            Controls.Remove(sender);
        }

        /// <summary>
        /// Redraw Control line(s) between connected Controls
        /// </summary>
        protected virtual void InvalidateControlGroups()
        {
            // This base version leaves the list empty, so OnPaint draws no connection lines unless
            // an override fills it.
            controlGroupPaths = new List<List<PointF>>();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                normalLinePen.Dispose();
            base.Dispose(disposing);
        }

        public void InvalidateBackground()
        {
            // Writes the minimum of 20 back to the property, so the caller's value is changed.
            if (BackgroundGridSize < 20)
                BackgroundGridSize = 20;

            // The old image is disposed only after the new one is assigned, so the control never
            // paints with a disposed bitmap.
            var oldImage = BackgroundImage;
            BackgroundImage = GenerateBackgroundGrid(BackgroundGridSize, BackgroundLineWidth, BackgroundLineColour);
            oldImage?.Dispose();
        }

        /// <summary>
        /// Builds a square cell whose right and bottom edges carry one line each, so tiling gives
        /// lines every width pixels; for width 64 and lineWidth 1 both lines sit at offset 63.
        /// </summary>
        private Bitmap GenerateBackgroundGrid(int width, int lineWidth, Color lineColour)
        {
            const PixelFormat format = PixelFormat.Format32bppArgb;
            Bitmap image = new(width, width, format);
            using Graphics g = Graphics.FromImage(image);
            using Pen linePen = new(lineColour, lineWidth);
            g.DrawLine(linePen, width - (lineWidth), 0, width - (lineWidth), width - 1);
            g.DrawLine(linePen, 0, width - (lineWidth), width - 1, width - (lineWidth));
            g.Flush();
            return image;
        }
    }
}
