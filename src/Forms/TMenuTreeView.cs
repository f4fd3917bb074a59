/*
 * Draws and drives a two-level side menu on top of the WinForms tree view. Top-level nodes act as
 * collapsible headings, and their child nodes are the selectable entries. Every node is
 * owner-drawn: OnDrawNode gets a state from GetNodeState, maps it to theme colours, paints the
 * full-width row, then calls DrawRootNode or DrawItemNode. Expand and collapse are blocked unless
 * the shared allowToggle flag is set, and only ToggleExpandNode and ExpandAll set it. OnMouseDown
 * keeps its own selectedNode copy and writes it back to SelectedNode after every click, so
 * clicking a heading does not lose the current entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace ObveTec.Windows.Forms;

    public class TMenuTreeView : System.Windows.Forms.TreeView
    {
        #region "Members"

        /// <summary>
        /// X offsets in pixels for each part of a row. Headings draw their arrow at 3 and their
        /// text at 9. Child entries draw their image at 9 and their text at 30.
        /// </summary>
        protected const int rootNavColX = 3;
        protected const int rootLabelColX = 9;
        protected const int childNavColX = 9;
        protected const int childLabelColX = 30;

        /// <summary>
        /// Checked by OnBeforeExpand and OnBeforeCollapse. It is true only while ToggleExpandNode
        /// or ExpandAll is running, so expansion by double-click, keyboard or other callers is
        /// cancelled.
        /// </summary>
        protected bool allowToggle;

        /// <summary>
        /// Last entry chosen by mouse. It stays set while headings are clicked, and it is reapplied
        /// to SelectedNode at the end of OnMouseDown.
        /// </summary>
        protected System.Windows.Forms.TreeNode selectedNode;

        #endregion "Members"




        #region "Initialisation"

        /// <summary>
        /// Each assignment below goes through the hiding properties further down, whose setters
        /// ignore the value given and write a fixed one. So ShowPlusMinus = true leaves the base
        /// property false, for example.
        /// </summary>
        public TMenuTreeView() : base()
        {
            InitializeComponent();

            // Base Properties
            BorderStyle = System.Windows.Forms.BorderStyle.None;

            // Own Properties
            DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;

            HideSelection = true;

            HotTracking = true;

            Indent = 0;

            ItemHeight = 20;

            SelectedImageIndex = 0;

            ShowLines = false;

            ShowNodeToolTips = true;

            ShowPlusMinus = true;

            ShowRootLines = true;

            // Create default theme set if not already set
            if (ImageList == null)
            {
                // Sets up a 32-bit, 14x14 image list so DrawItemNode has somewhere to look up
                // ImageKey values.
                ImageList = new System.Windows.Forms.ImageList
                {
                    ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit,
                    TransparentColor = Color.Transparent,
                    ImageSize = new System.Drawing.Size(14, 14)
                };
            }
        }

        #endregion "Initialisation"




        #region "Events"

        /// <summary>
        /// Paints the whole row itself because DrawMode is forced to OwnerDrawAll, so the base
        /// control draws nothing useful.
        /// </summary>
        protected override void OnDrawNode(System.Windows.Forms.DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);

            // Guards
            if (e.Node == null)
            {
                return;
            }

            // Locals
            var nodeRect = new System.Drawing.Rectangle(0, e.Bounds.Y, Width, e.Bounds.Height);

            // Falls back to the tree's font when the node has no font of its own.
            var nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
            var nodeState = GetNodeState(e);

            var bgColour = GetNodeBackColour(nodeState);
            var fgColour = GetNodeForeColour(nodeState);

            // Canvas - Background
            using var bgBrush = new SolidBrush(bgColour);
            e.Graphics.FillRectangle(bgBrush, nodeRect);

            // Draw Node
            if (e.Node.Level <= 0)
            {
                DrawRootNode(e, nodeFont);
            }
            else
            {
                DrawItemNode(e, nodeFont, fgColour);
            }
        }

        /// <summary>
        /// Cancels selection of any top-level node so only child entries can become SelectedNode.
        /// </summary>
        protected override void OnBeforeSelect(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);

            if (IsRootNode(e.Node))
            {
                e.Cancel = true;
            }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Null when the click lands below the last row.
            var node = GetNodeAt(e.Location);

            // Left-clicking a heading toggles it and keeps the previous selectedNode. Any click on
            // a child records it. Any click on empty space sets selectedNode to null, because
            // IsRootNode(null) is false, which clears the selection.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (IsRootNode(node))
                {
                    ToggleExpandNode(node);
                }
                else
                {
                    selectedNode = node;
                }
            }
            else if (!IsRootNode(node))
            {
                selectedNode = node;
            }

            // Runs for every button, so a heading click reassigns the existing entry instead of
            // selecting the heading.
            SelectedNode = selectedNode;
        }

        protected override void OnAfterCollapse(System.Windows.Forms.TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);

            // Resets the flag even if the collapse did not come from ToggleExpandNode.
            allowToggle = false;

            if (e.Node != null)
            {
                // Only acts when the selected item is no longer visible. Both the field and
                // SelectedNode are cleared so OnMouseDown does not restore the old selection.
                if (UnSelectHidden && SelectedNode?.IsVisible == false)
                {
                    SelectedNode = selectedNode = null;
                }
            }
        }

        /// <summary>
        /// Lets a collapse proceed only while allowToggle is true.
        /// </summary>
        protected override void OnBeforeCollapse(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);

            if (!allowToggle)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Lets an expand proceed only while allowToggle is true. Without the flag, base.ExpandAll
        /// and node.Expand would be cancelled like any other expand.
        /// </summary>
        protected override void OnBeforeExpand(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);

            if (!allowToggle)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Row backgrounds and label widths depend on Width, so a resize needs a full repaint.
        /// Otherwise stale highlight edges and old ellipsis cuts would remain.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            // Forced redraw
            Invalidate();
        }


        #endregion "Events"




        #region "Properties"

        #region "Hidden base properties"

        /// <summary>
        /// The getter passes through, but the setter always writes OwnerDrawAll so the custom
        /// painting in OnDrawNode cannot be turned off.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new System.Windows.Forms.TreeViewDrawMode DrawMode
        {
            get
            {
                return base.DrawMode;
            }
            set
            {
                base.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            }
        }

        /// <summary>
        /// The setter always writes true.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new bool HideSelection
        {
            get
            {
                return base.HideSelection;
            }
            set
            {
                base.HideSelection = true;
            }
        }

        /// <summary>
        /// The setter always writes true so the base raises the Hot state that GetNodeState maps to
        /// Hover.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new bool HotTracking
        {
            get
            {
                return base.HotTracking;
            }
            set
            {
                base.HotTracking = true;
            }
        }

        /// <summary>
        /// The setter always writes 0. Child offsets come from childNavColX and childLabelColX, not
        /// from base indentation.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new int Indent
        {
            get
            {
                return base.Indent;
            }
            set
            {
                base.Indent = 0;
            }
        }

        /// <summary>
        /// The setter always writes 20. CalcVMiddle centres icons within this row height.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new int ItemHeight
        {
            get
            {
                return base.ItemHeight;
            }
            set
            {
                base.ItemHeight = 20;
            }
        }

        /// <summary>
        /// The setter always writes false.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new bool ShowLines
        {
            get
            {
                return base.ShowLines;
            }
            set
            {
                base.ShowLines = false;
            }
        }

        /// <summary>
        /// The setter always writes true.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new bool ShowNodeToolTips
        {
            get
            {
                return base.ShowNodeToolTips;
            }
            set
            {
                base.ShowNodeToolTips = true;
            }
        }

        /// <summary>
        /// The setter always writes false. Headings show their own arrow icon from DrawRootNode
        /// instead.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new bool ShowPlusMinus
        {
            get
            {
                return base.ShowPlusMinus;
            }
            set
            {
                base.ShowPlusMinus = false;
            }
        }

        /// <summary>
        /// The setter always writes false.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new bool ShowRootLines
        {
            get
            {
                return base.ShowRootLines;
            }
            set
            {
                base.ShowRootLines = false;
            }
        }

        /// <summary>
        /// When true, a collapse that hides the selected item also drops the selection.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool UnSelectHidden
        {
            get;
            set;
        }

        #endregion "Hidden base properties"




        #region "Theme Set Event Properties"

        /// <summary>
        /// Each colour is read from CurrentTheme once, when the control is constructed. FontColour
        /// is used for headings and for idle entries.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        public Color FontColour { get; set; } = ObveTec.Windows.ThemedForms.CurrentTheme.FontColour;

        /// <summary>
        /// Used for entries in the Hover state, which covers Hot, and Focused when the entry is not
        /// selected.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        public Color HoverFontColour { get; set; } = ObveTec.Windows.ThemedForms.CurrentTheme.HoverFontColour;

        /// <summary>
        /// Used for entries in the Active state, meaning Selected or Checked.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        public Color ActiveFontColour { get; set; } = ObveTec.Windows.ThemedForms.CurrentTheme.ActiveFontColour;


        #endregion "Theme Set Event Properties"


        #endregion "Properties"




        #region "Methods"

        /// <summary>
        /// Empties both the node tree and the image list, creating an empty list first if none
        /// exists, so later ImageList.Images lookups do not meet a null list.
        /// </summary>
        public new void Clear()
        {
            Nodes.Clear();

            if (ImageList == null)
            {
                ImageList = new System.Windows.Forms.ImageList();
            }
            
            ImageList.Images.Clear();
        }
        
        /// <summary>
        /// Sets the flag around the base call so each OnBeforeExpand it triggers is not cancelled.
        /// </summary>
        public new void ExpandAll()
        {
            // Set internal state so we know to allow toggle node state
            allowToggle = true;

            // Call base method
            base.ExpandAll();

            // Reset internal state
            allowToggle = false;
        }

        /// <summary>
        /// Treats level 0, meaning any node in the control's top-level Nodes collection, as a
        /// heading. Null returns false, which OnMouseDown relies on for empty-space clicks.
        /// </summary>
        public bool IsRootNode(System.Windows.Forms.TreeNode node)
        {
            // Guards
            if (node is null)
            {
                return false;
            }

            // Locals
            if (node.Level <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Does nothing for null, for child nodes and for headings without children. So a heading
        /// with no entries never expands, and no arrow is drawn for it.
        /// </summary>
        public void ToggleExpandNode(System.Windows.Forms.TreeNode node)
        {
            // Guards
            if (node == null)
            {
                return;
            }

            if (node.Level > 0)
            {
                return;
            }

            if (node.Nodes == null)
            {
                return;
            }

            if (node.Nodes.Count <= 0)
            {
                return;
            }

            // Set internal state so we know to allow toggle node state
            allowToggle = true;

            // Collapse or Expand
            if (node.IsExpanded)
            {
                node.Collapse();
            }
            else
            {
                node.Expand();
            }

            // Reset internal state
            allowToggle = false;
        }

        #endregion "Methods"




        #region "Private / Protected"

        /// <summary>
        /// Returns the top offset that centres an item of the given height, rounding a half pixel
        /// up. For a 20-pixel row, a 14-pixel image gives 3, a 15-pixel image gives 3 (2.5 rounded
        /// up), and a 16-pixel image gives 2. If the item is taller than the row, the result is
        /// negative.
        /// </summary>
        protected int CalcVMiddle(int containerHeight, int height)
        {
            return (int)System.Math.Ceiling(decimal.Divide(containerHeight - height, 2));
        }

        protected void DrawRootNode(System.Windows.Forms.DrawTreeNodeEventArgs e, System.Drawing.Font font)
        {
            // Locals
            System.Drawing.Image ico = null;

            // An arrow is drawn only for headings with children, pointing down when expanded and
            // right when collapsed. It is requested at size 16 in the idle state, whatever the row
            // state.
            if (e.Node.Nodes.Count > 0)
            {
                if (e.Node.IsExpanded)
                {
                    ico = ObveTec.IO.UIcon.GetIcon("triangle-down-6", 16, ObveTec.IO.UIcon.IconState.Idle);
                }
                else
                {
                    ico = ObveTec.IO.UIcon.GetIcon("triangle-right-6", 16, ObveTec.IO.UIcon.IconState.Idle);
                }
            }

            if (ico != null)
            {
                int icoVMiddle = CalcVMiddle(e.Bounds.Height, ico.Height);

                e.Graphics.DrawImageUnscaled(ico, rootNavColX, e.Bounds.Y + icoVMiddle);
            }

            // The text box runs from the label column to the right edge of the control, and
            // EndEllipsis shortens text that does not fit.
            var lblTxt = new System.Drawing.Rectangle(rootLabelColX, e.Bounds.Y, Width - rootLabelColX, e.Bounds.Height);

            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, e.Node.Text, font, lblTxt, FontColour, Color.Transparent, 
                System.Windows.Forms.TextFormatFlags.EndEllipsis | System.Windows.Forms.TextFormatFlags.VerticalCenter);
        }
        
        protected void DrawItemNode(
            System.Windows.Forms.DrawTreeNodeEventArgs e, System.Drawing.Font font,
            System.Drawing.Color foreColour
            )
        {
            // Locals
            var lblTxt = new System.Drawing.Rectangle(childLabelColX, e.Bounds.Y, Width - childLabelColX, e.Bounds.Height);

            // Draw node icon
            if (!string.IsNullOrWhiteSpace(e.Node.ImageKey))
            {
                int icoVMiddle = CalcVMiddle(e.Bounds.Height, ImageList.Images[e.Node.ImageKey].Height);

                e.Graphics.DrawImageUnscaled(
                    ImageList.Images[e.Node.ImageKey], 
                    childNavColX, e.Bounds.Y + icoVMiddle
                    );
            }
            
            // Draw node label
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, e.Node.Text, font, lblTxt, foreColour, Color.Transparent, 
                System.Windows.Forms.TextFormatFlags.EndEllipsis | System.Windows.Forms.TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Hover and Active take their backgrounds from CurrentTheme at paint time, while Idle and
        /// any other state use the control's BackColor.
        /// </summary>
        protected Color GetNodeBackColour(
            ObveTec.Windows.ThemedForms.TUserControl.ControlState e
            )
        {
            switch (e)
            {
                case ObveTec.Windows.ThemedForms.TUserControl.ControlState.Idle:
                    return BackColor;

                case ObveTec.Windows.ThemedForms.TUserControl.ControlState.Hover:
                    return ObveTec.Windows.ThemedForms.CurrentTheme.HoverBackColour;

                case ObveTec.Windows.ThemedForms.TUserControl.ControlState.Active:
                    return ObveTec.Windows.ThemedForms.CurrentTheme.ActiveBackColour;

                default:
                    return BackColor;
            }
        }
    
        /// <summary>
        /// Maps each state to the matching colour property on this control, with FontColour as the
        /// fallback.
        /// </summary>
        protected Color GetNodeForeColour(
            ObveTec.Windows.ThemedForms.TUserControl.ControlState e
            )
        {
            switch (e)
            {
                case ObveTec.Windows.ThemedForms.TUserControl.ControlState.Idle:
                    return FontColour;

                case ObveTec.Windows.ThemedForms.TUserControl.ControlState.Hover:
                    return HoverFontColour;

                case ObveTec.Windows.ThemedForms.TUserControl.ControlState.Active:
                    return ActiveFontColour;

                default:
                    return FontColour;
            }
        }

        /// <summary>
        /// The checks run in priority order, so a node that is both Selected and Hot becomes
        /// Active. Checked also maps to Active, and Focused without Selected or Hot maps to Hover.
        /// Headings are always Idle.
        /// </summary>
        protected ObveTec.Windows.ThemedForms.TUserControl.ControlState GetNodeState(
            System.Windows.Forms.DrawTreeNodeEventArgs e
            )
        {
            // Guards
            if (e is null)
            {
                return ObveTec.Windows.ThemedForms.TUserControl.ControlState.Idle;
            }
            else if (e.Node is null)
            {
                return ObveTec.Windows.ThemedForms.TUserControl.ControlState.Idle;
            }

            // Locals
            if (e.Node.Level <= 0)
            {
                return ObveTec.Windows.ThemedForms.TUserControl.ControlState.Idle;
            }
            else if (e.State.HasFlag(System.Windows.Forms.TreeNodeStates.Selected))
            {
                return ObveTec.Windows.ThemedForms.TUserControl.ControlState.Active;
            }
            else if (e.State.HasFlag(System.Windows.Forms.TreeNodeStates.Hot))
            {
                return ObveTec.Windows.ThemedForms.TUserControl.ControlState.Hover;
            }
            else if (e.State.HasFlag(System.Windows.Forms.TreeNodeStates.Checked))
            {
                return ObveTec.Windows.ThemedForms.TUserControl.ControlState.Active;
            }
            else if (e.State.HasFlag(System.Windows.Forms.TreeNodeStates.Focused))
            {
                return ObveTec.Windows.ThemedForms.TUserControl.ControlState.Hover;
            }
            else
            {
                return ObveTec.Windows.ThemedForms.TUserControl.ControlState.Idle;
            }
        }

        #endregion "Private / Protected"




        #region "Microsoft Designer"

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion "Microsoft Designer"
    }
