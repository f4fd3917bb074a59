/*
 * Base for themed controls: paints a rounded, bordered background from a per-instance ThemeStyle
 * copied from CurrentTheme, and recolours the border through a three-state visual state driven by
 * focus and mouse events. Child controls can route their events into this control with
 * PassthroughEvents, so hovering or focusing a child highlights the whole control. Unmodified
 * Enter and Space are turned into a synthetic left mouse click, and Close shuts the hosting form.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using ObveTec.Drawing;
using ObveTec.Windows.ThemedForms.ButtonMemoBox;
using ObveTec.Windows.ThemedForms.ButtonTextBox;
using ObveTec.Windows.ThemedForms.PickerBox;
using ObveTec.Windows.ThemedForms.Button;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace ObveTec.Windows.ThemedForms
{
	public class TUserControl : UserControl
	{
		/// <summary>
		/// Border and colour settings used when painting; the five-argument constructor defaults
		/// ForeColour to black.
		/// </summary>
		public class ThemeStyle
		{
			public int BorderWidth;
			public int BorderRadius;
			public int BorderPadding;
			public Color BorderColour;
			public Color BackColour;
			public Color ForeColour;

			public ThemeStyle(int
				borderWidth, int borderRadius, int borderPadding, Color borderColour, Color backColour)
			{
				this.BorderWidth = borderWidth;
				this.BorderRadius = borderRadius;
				this.BorderPadding = borderPadding;
				this.BorderColour = borderColour;
				this.BackColour = backColour;
				this.ForeColour = Color.Black;
			}
			public ThemeStyle(int borderWidth, int borderRadius, int borderPadding,
				Color borderColour, Color backColour, Color foreColour)
			{
				this.BorderWidth = borderWidth;
				this.BorderRadius = borderRadius;
				this.BorderPadding = borderPadding;
				this.BorderColour = borderColour;
				this.BackColour = backColour;
				this.ForeColour = foreColour;
			}
		}

		public enum ControlState
		{
			Idle,
			Hover,
			Active
		}
		/// <summary>
		/// Last state applied through VisualState; the setter reads it before overwriting it, to
		/// know the previous state.
		/// </summary>
		protected ControlState controlState = ControlState.Idle;

		private IContainer components;
		/// <summary>
		/// Applied in OnLoad and by every Margin assignment.
		/// </summary>
		protected Padding defaultMargin = new Padding(10, 10, 10, 0);
		/// <summary>
		/// Each instance gets its own copy, so recolouring the border affects only this control.
		/// </summary>
		protected ThemeStyle styleActive =
			new ThemeStyle(CurrentTheme.BorderWidth, CurrentTheme.BorderRadius, CurrentTheme.BorderPadding,
				CurrentTheme.BorderColour, CurrentTheme.BackColour);

		public TUserControl()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.BackColor = Color.Transparent;
			this.Margin = defaultMargin;
			this.VisualState = ControlState.Idle;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.VisualState = ControlState.Hover;
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.VisualState = ControlState.Idle;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.VisualState = ControlState.Hover;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.VisualState = ControlState.Idle;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.VisualState = ControlState.Active;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.VisualState = ControlState.Idle;
		}

		/// <summary>
		/// Runs after the base background, so the rounded shape is drawn over whatever the base
		/// painted; corners outside the path keep that background.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);

			var g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			UpdateBackground(g, styleActive);
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			base.OnPreviewKeyDown(e);

			// Keys with Ctrl, Shift or Alt held are ignored; Enter and Space raise a left click at
			// point 0,0.
			if (!(e.Control || e.Shift || e.Alt))
			{
				switch (e.KeyCode)
				{
					case Keys.Enter:
						this.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
						break;
					case Keys.Space:
						this.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
						break;
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The border path is built from ClientRectangle, so a size change needs a repaint.
			Invalidate();
		}

		#region Properties

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Padding Margin
		{
			get { return base.Margin; }
			// Any value assigned is discarded and defaultMargin stored instead; change
			// defaultMargin to change the margin.
			set
			{
				base.Margin = this.defaultMargin;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Padding Padding
		{
			get { return base.Padding; }
			set
			{
				base.Padding = value;
			}
		}

		[Browsable(true)]
		[Category("Behavior")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public TButton AcceptButton { get; set; } = null;
		#endregion

		#region Visual State

		protected virtual ControlState VisualState
		{
			get
			{
				return controlState;
			}
			set
			{

				switch (value)
				{
					case ControlState.Hover:
						styleActive.BorderColour = CurrentTheme.HoverBorderColour;
						Invalidate();
						break;
					case ControlState.Active:
						styleActive.BorderColour = CurrentTheme.HoverBorderColour;
						break;
					case ControlState.Idle:
					default:
						// VisualState still returns the old state here, because controlState is
						// written last; releasing the mouse after Active keeps the hover colour,
						// other paths to Idle restore the normal border.
						styleActive.BorderColour =
							VisualState == ControlState.Active ?
							CurrentTheme.HoverBorderColour : CurrentTheme.BorderColour;
						Invalidate();
						break;
				}

				this.controlState = value;
			}
		}
		#endregion
		#region Events

		/// <summary>
		/// Raises the Click and left MouseClick that a left click on the control raises.
		/// </summary>
		public void PerformClick()
		{
			this.OnClick(EventArgs.Empty);
			this.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
		}
		#endregion

		#region Functions

		protected virtual void UpdateBackground(Graphics g, ThemeStyle style)
		{
			// Example: BorderWidth 2 and BorderPadding 3 give 6, so padding is 6 on the left and
			// top and 5 on the right and bottom, keeping docked children inside the border.
			var borderPadding = styleActive.BorderWidth + 1 + styleActive.BorderPadding;
			this.Padding = new Padding(borderPadding, borderPadding, borderPadding - 1, borderPadding - 1);
			var bounds = new Rectangoid(this.ClientRectangle, style.BorderRadius, style.BorderWidth);

			// Path, brush and pen are disposed at the end of the method.
			using var path = bounds.ToGraphicsPath();
			using var backBrush = new SolidBrush(style.BackColour);
			using var borderPen = new Pen(style.BorderColour, style.BorderWidth);

			g.FillPath(backBrush, path);
			g.DrawPath(borderPen, path);
		}

		protected virtual void Close()
		{
			if (this.Parent == null) return;

			// Only a Form that is the direct parent is closed; inside a panel or other container
			// nothing happens.
			if (this.Parent is Form)
			{
				(this.Parent as Form).Close();
				return;
			}

			if (this.Parent.GetType().IsSubclassOf(typeof(Form)))
			{
				Form form = (Form)this.Parent;
				if (form != null)
				{
					form.Close();
				}
			}
		}

		protected int CalcHalf(int value)
		{
			// Rounds halves up: 5 gives 3, 4 gives 2, and -3 gives -1.
			return (int)Math.Ceiling(decimal.Divide(value, 2));
		}

		/// <summary>
		/// Enter and Leave are mapped to the mouse enter and leave handlers so keyboard focus on a
		/// child shows the hover border too; handlers are never removed, so calling this twice on
		/// one control forwards each event twice.
		/// </summary>
		protected void PassthroughEvents(Control control)
		{
			control.Enter += (sender, e) => OnMouseEnter(e);
			control.MouseEnter += (sender, e) => OnMouseEnter(e);
			control.Leave += (sender, e) => OnMouseLeave(e);
			control.MouseLeave += (sender, e) => OnMouseLeave(e);
			control.MouseDown += (sender, e) => OnMouseDown(e);
			control.MouseUp += (sender, e) => OnMouseUp(e);
			control.GotFocus += (sender, e) => OnGotFocus(e);
			control.LostFocus += (sender, e) => OnLostFocus(e);
			control.KeyDown += (sender, e) => OnKeyDown(e);
			control.PreviewKeyDown += (sender, e) => OnPreviewKeyDown(e);
		}

		/// <summary>
		/// A Label argument picks this overload, which also forwards clicks and double clicks but
		/// not KeyDown.
		/// </summary>
		protected void PassthroughEvents(Label control)
		{
			control.Click += (sender, e) => OnClick(e);
			control.MouseClick += (sender, e) => OnMouseClick(e);
			control.DoubleClick += (sender, e) => OnDoubleClick(e);
			control.MouseDoubleClick += (sender, e) => OnMouseDoubleClick(e);
			control.Enter += (sender, e) => OnMouseEnter(e);
			control.MouseEnter += (sender, e) => OnMouseEnter(e);
			control.Leave += (sender, e) => OnMouseLeave(e);
			control.MouseLeave += (sender, e) => OnMouseLeave(e);
			control.MouseDown += (sender, e) => OnMouseDown(e);
			control.MouseUp += (sender, e) => OnMouseUp(e);
			control.GotFocus += (sender, e) => OnGotFocus(e);
			control.LostFocus += (sender, e) => OnLostFocus(e);
			control.PreviewKeyDown += (sender, e) => OnPreviewKeyDown(e);
		}

		/// <summary>
		/// Forwards only enter, leave and focus changes, so pressing on the image box does not make
		/// this control Active.
		/// </summary>
		protected void PassthroughEvents(Windows.Forms.TImageBox control)
		{
			control.Enter += (sender, e) => OnMouseEnter(e);
			control.MouseEnter += (sender, e) => OnMouseEnter(e);
			control.Leave += (sender, e) => OnMouseLeave(e);
			control.MouseLeave += (sender, e) => OnMouseLeave(e);
			control.GotFocus += (sender, e) => OnGotFocus(e);
			control.LostFocus += (sender, e) => OnLostFocus(e);
		}
		#endregion

		#region Windows Designer Generated Code

		/// <summary>
		/// Disposes the designer container before the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			AutoScaleMode = AutoScaleMode.Font;
		}
		#endregion
	}
}
