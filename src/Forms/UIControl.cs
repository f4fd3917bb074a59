/*
 * Lets code on any thread read or change Windows Forms controls by running each access on the
 * thread that owns the control. Methods check InvokeRequired on the control itself, or for tree
 * nodes and tool strip items, which have no window, on their TreeView or current parent strip.
 * When it is true they pass the same action to a synchronous Invoke; otherwise they act directly.
 * Because Invoke blocks until the UI thread has run the delegate, getters and Add overloads assign
 * a captured local inside the lambda and return it afterwards. No state is kept between calls, and
 * FindChildControl and IsChild walk trees on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObveTec.Windows.ThemedForms;

namespace ObveTec.Windows.Forms;

public class UIControl {
    #region Add
    /// <summary>
    /// Invoke returns only after the UI thread has run the delegate, so on either path the child is
    /// already in Controls when this method returns.
    /// </summary>
    public static void Add(Control control, Control value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Controls.Add(value)));
            return;
        }
        control.Controls.Add(value);
    }

    /// <summary>
    /// The string goes at the end of Items, or at its sorted place when Sorted is set; the index
    /// that Items.Add returns is discarded.
    /// </summary>
    public static void Add(ListBox control, string value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Items.Add(value)));
            return;
        }
        control.Items.Add(value);
    }

    public static void Add(ComboBox control, string value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Items.Add(value)));
            return;
        }
        control.Items.Add(value);
    }

    /// <summary>
    /// rv starts at -1 and is overwritten on both paths; the cross-thread path can return it
    /// because Invoke waits until the lambda has assigned it.
    /// </summary>
    public static int Add(TreeView control, TreeNode value) {
        var rv = -1;
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => rv = control.Nodes.Add(value)));
        } else {
            rv = control.Nodes.Add(value);
        }
        return rv;
    }

    /// <summary>
    /// A TreeNode has no window, so the thread check and Invoke go through its TreeView; the node
    /// must already be in a tree, or TreeView is null and the check throws NullReferenceException.
    /// </summary>
    public static int Add(TreeNode control, TreeNode value) {
        var rv = -1;
        if (control.TreeView.InvokeRequired) {
            control.TreeView.Invoke(new MethodInvoker(() => rv = control.Nodes.Add(value)));
        } else {
            rv = control.Nodes.Add(value);
        }
        return rv;
    }

    /// <summary>
    /// Rows.Add fills the new row's cells in column order and returns its index; for example {"a",
    /// 1} fills the first two cells.
    /// </summary>
    public static int Add(DataGridView control, object[] value) {
        var rv = -1;
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => rv = control.Rows.Add(value)));
        } else {
            rv = control.Rows.Add(value);
        }
        return rv;
    }

    /// <summary>
    /// The Tag is set from the index that Rows.Add just returned, in the same delegate, so the row
    /// gets its tag in the same UI-thread call that created it.
    /// </summary>
    public static int Add(DataGridView control, object[] value, object tag) {
        var rv = -1;
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => {
                rv = control.Rows.Add(value);
                control.Rows[rv].Tag = tag;
            }));
        } else {
            rv = control.Rows.Add(value);
            control.Rows[rv].Tag = tag;
        }
        return rv;
    }

    /// <summary>
    /// The key becomes the new node's Name, which key lookups on the collection use; the created
    /// node is returned so the caller can add children to it.
    /// </summary>
    public static TreeNode Add(TreeView control, string key, string text) {
        TreeNode rv = null;
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => rv = control.Nodes.Add(key, text)));
        } else {
            rv = control.Nodes.Add(key, text);
        }
        return rv;
    }

    public static TreeNode Add(TreeNode control, string key, string text) {
        TreeNode rv = null;
        if (control.TreeView.InvokeRequired) {
            control.TreeView.Invoke(new MethodInvoker(() => rv = control.Nodes.Add(key, text)));
        } else {
            rv = control.Nodes.Add(key, text);
        }
        return rv;
    }

    /// <summary>
    /// Only parentControl's thread is checked, so the collection should belong to parentControl's
    /// tree, either its Nodes or a node's Nodes.
    /// </summary>
    public static TreeNode Add(TreeView parentControl, TreeNodeCollection control, string key, string text, int imageIndex, int selectedImageIndex) {
        TreeNode rv = null;
        if (parentControl.InvokeRequired) {
            parentControl.Invoke(new MethodInvoker(() => rv = control.Add(key, text, imageIndex, selectedImageIndex)));
        } else {
            rv = control.Add(key, text, imageIndex, selectedImageIndex);
        }
        return rv;
    }

    /// <summary>
    /// The image indexes refer to the ImageList of the node's TreeView; as with the other TreeNode
    /// overloads, the node must already be in a tree.
    /// </summary>
    public static TreeNode Add(TreeNode control, string key, string text, int imageIndex, int selectedImageIndex) {
        TreeNode rv = null;
        if (control.TreeView.InvokeRequired) {
            control.TreeView.Invoke(new MethodInvoker(() => rv = control.Nodes.Add(key, text, imageIndex, selectedImageIndex)));
        } else {
            rv = control.Nodes.Add(key, text, imageIndex, selectedImageIndex);
        }
        return rv;
    }

    public static TreeNode Add(TreeView control, string key, string text, int imageIndex, int selectedImageIndex) {
        TreeNode rv = null;
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => rv = control.Nodes.Add(key, text, imageIndex, selectedImageIndex)));
        } else {
            rv = control.Nodes.Add(key, text, imageIndex, selectedImageIndex);
        }
        return rv;
    }

    /// <summary>
    /// The ImageList has no window of its own; parentControl only decides which thread adds the
    /// image.
    /// </summary>
    public static void Add(TreeView parentControl, ImageList control, Image value) {
        if (parentControl.InvokeRequired) {
            parentControl.Invoke(new MethodInvoker(() => control.Images.Add(value)));
            return;
        }
        control.Images.Add(value);
    }

    /// <summary>
    /// The key lets tree nodes refer to the image by ImageKey instead of by index.
    /// </summary>
    public static void Add(Control parentControl, ImageList control, string key, Image value) {
        if (parentControl.InvokeRequired) {
            parentControl.Invoke(new MethodInvoker(() => control.Images.Add(key, value)));
            return;
        }
        control.Images.Add(key, value);
    }
    #endregion
    #region AddLine
    /// <summary>
    /// The whole Text is reassigned with the new line appended, so each call ends with
    /// Environment.NewLine and the next call starts on a fresh line.
    /// </summary>
    public static void AddLine(RichTextBox control, string text) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Text += text + Environment.NewLine));
            return;
        }
        control.Text += text + Environment.NewLine;
    }

    /// <summary>
    /// This overload only moves the call onto the UI thread; the line itself is added by the
    /// control's own AddLine.
    /// </summary>
    public static void AddLine(TReadOnlyRichTextBox control, string text) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.AddLine(text)));
            return;
        }
        control.AddLine(text);
    }

    /// <summary>
    /// The thread check uses the outer control, while the text is appended to its inner MemoBox.
    /// </summary>
    public static void AddLine(TButtonMemoBox control, string text) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.MemoBox.Text += text + Environment.NewLine));
            return;
        }
        control.MemoBox.Text += text + Environment.NewLine;
    }
    #endregion
    #region Clear
    /// <summary>
    /// The method group control.Items.Clear is bound to this collection on the calling thread when
    /// the delegate is created; only the Clear call itself runs on the UI thread.
    /// </summary>
    public static void Clear(ListBox control) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(control.Items.Clear));
            return;
        }
        control.Items.Clear();
    }

    public static void Clear(ComboBox control) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(control.Items.Clear));
            return;
        }
        control.Items.Clear();
    }

    public static void Clear(TreeView parentControl, ImageList control) {
        if (parentControl.InvokeRequired) {
            parentControl.Invoke(new MethodInvoker(control.Images.Clear));
            return;
        }
        control.Images.Clear();
    }

    public static void Clear(FlowLayoutPanel control) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(control.Controls.Clear));
            return;
        }
        control.Controls.Clear();
    }

    public static void Clear(TreeView control) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(control.Nodes.Clear));
            return;
        }
        control.Nodes.Clear();
    }

    /// <summary>
    /// Clear(Label) routes through SetText, which does its own thread check.
    /// </summary>
    public static void Clear(Label control) {
        SetText(control, string.Empty);
    }

    /// <summary>
    /// Only the reference is dropped; the old Image is not disposed here, so it stays the caller's
    /// to dispose.
    /// </summary>
    public static void Clear(PictureBox control) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Image = null));
            return;
        }
        control.Image = null;
    }

    public static void Clear(DataGridView control) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(control.Rows.Clear));
            return;
        }
        control.Rows.Clear();
    }
    #endregion
    #region Expand
    /// <summary>
    /// Expands only this node, not its descendants, and needs the node to be in a TreeView for the
    /// thread check.
    /// </summary>
    public static void Expand(TreeNode control) {
        if (control.TreeView.InvokeRequired) {
            control.TreeView.Invoke(new MethodInvoker(control.Expand));
            return;
        }
        control.Expand();
    }
    #endregion
    #region FindChildControl
    /// <summary>
    /// Depth-first search that does not include the starting control. A matching child is collected
    /// and not searched further, so a T nested inside another T is left out; non-matching children
    /// are searched recursively. For example, a Panel holding TextBox A and then a GroupBox
    /// containing TextBox B gives [A, B], following Controls order. It runs on the caller's thread
    /// without Invoke.
    /// </summary>
    public static List<T> FindChildControl<T>(Control control) where T : Control {
        var rv = new List<T>();
        foreach (Control childControl in control.Controls) {
            var rslt = childControl as T;
            if (rslt == null) {
                rv.AddRange(FindChildControl<T>(childControl));
            } else {
                rv.Add(rslt);
            }
        }
        return rv;
    }
    #endregion
    #region GetText
    /// <summary>
    /// Gives the selected item's ToString, or an empty string when nothing is selected; the logic
    /// matches GetValue(ListBox).
    /// </summary>
    public static string GetSelectedValue(ListBox sender) {
        var rv = string.Empty;
        if (sender.InvokeRequired) {
            sender.Invoke(new MethodInvoker(() => rv = sender.SelectedItem == null ? string.Empty : sender.SelectedItem.ToString()));
        } else {
            rv = sender.SelectedItem == null ? string.Empty : sender.SelectedItem.ToString();
        }
        return rv;
    }

    /// <summary>
    /// With doTrim set, the ?. makes a null Text come back as null instead of throwing on Trim.
    /// </summary>
    public static string GetText(Control control, bool doTrim = true) {
        var rv = string.Empty;
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => rv = doTrim ? control.Text?.Trim() : control.Text));
        } else {
            rv = doTrim ? control.Text?.Trim() : control.Text;
        }
        return rv;
    }

    /// <summary>
    /// Casting the decimal Value to int truncates toward zero, so 2.9 gives 2 and -2.9 gives -2; a
    /// value outside the int range throws OverflowException.
    /// </summary>
    public static int GetValue(NumericUpDown sender) {
        var rv = 0;
        if (sender.InvokeRequired) {
            sender.Invoke(new MethodInvoker(() => rv = (int)sender.Value));
        } else {
            rv = (int)sender.Value;
        }
        return rv;
    }
    #endregion
    #region IsChild
    /// <summary>
    /// Walks up from dropNode toward the root, checking each node, the top-level one included,
    /// against dragNode; dropNode equal to dragNode also gives true.
    /// </summary>
    public static bool IsChild(TreeNode dragNode, TreeNode dropNode) {
        // Callers must pass a non-null dropNode, because Equals is called on it before anything
        // else.
        var rv = dropNode;
        do {
            if (rv.Equals(dragNode)) {
                return true;
            } else if (rv.Parent == null) {
                break;
            }
            rv = rv.Parent;
        } while (true);
        return false;
    }
    #endregion
    #region SetChecked
    /// <summary>
    /// The item's current parent strip supplies the thread check; this overload has no null check,
    /// so an item that is not currently on a strip throws NullReferenceException.
    /// </summary>
    public static void SetChecked(ToolStripMenuItem control, bool value) {
        if (control.GetCurrentParent().InvokeRequired) {
            control.GetCurrentParent().Invoke(new MethodInvoker(() => control.Checked = value));
            return;
        }
        control.Checked = value;
    }
    #endregion
    #region SetClientSize
    /// <summary>
    /// The width is read inside the same call, so only the height changes; for example, a 300x200
    /// client area with value 150 becomes 300x150.
    /// </summary>
    public static void SetClientHeight(Control control, int value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.ClientSize = new Size(control.ClientSize.Width, value)));
            return;
        }
        control.ClientSize = new Size(control.ClientSize.Width, value);
    }

    /// <summary>
    /// Builds a Size and leaves the thread check to the Size overload.
    /// </summary>
    public static void SetClientSize(Control control, int width, int height) {
        SetClientSize(control, new Size(width, height));
    }

    public static void SetClientSize(Control control, Size value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.ClientSize = value));
            return;
        }
        control.ClientSize = value;
    }

    /// <summary>
    /// The current client height is kept; for example, a 300x200 client area with value 120 becomes
    /// 120x200.
    /// </summary>
    public static void SetClientWidth(Control control, int value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.ClientSize = new Size(value, control.ClientSize.Height)));
            return;
        }
        control.ClientSize = new Size(value, control.ClientSize.Height);
    }
    #endregion
    #region SetEnable
    public static void SetEnable(Control control, bool value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Enabled = value));
            return;
        }
        control.Enabled = value;
    }

    public static void SetEnable(ToolStripMenuItem control, bool value) {
        // With no current parent there is no control to marshal through, so Enabled is set
        // directly on the calling thread.
        if (control.GetCurrentParent() == null) {
            control.Enabled = value;
            return;
        }
        if (control.GetCurrentParent().InvokeRequired) {
            control.GetCurrentParent().Invoke(new MethodInvoker(() => control.Enabled = value));
            return;
        }
        control.Enabled = value;
    }

    /// <summary>
    /// Same rule as the menu item overload: the parent strip is used for the thread check when
    /// there is one, otherwise the property is set directly.
    /// </summary>
    public static void SetEnable(ToolStripButton control, bool value) {
        if (control.GetCurrentParent() == null) {
            control.Enabled = value;
            return;
        }
        if (control.GetCurrentParent().InvokeRequired) {
            control.GetCurrentParent().Invoke(new MethodInvoker(() => control.Enabled = value));
            return;
        }
        control.Enabled = value;
    }
    #endregion
    #region SetFocus
    /// <summary>
    /// The bool from Focus is discarded, so callers can't tell whether focus was taken; Focus fails
    /// for controls that cannot receive focus, such as hidden or disabled ones.
    /// </summary>
    public static void SetFocus(Control control) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Focus()));
            return;
        }
        control.Focus();
    }
    #endregion
    #region SetHeight
    public static void SetHeight(Control control, int value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Height = value));
            return;
        }
        control.Height = value;
    }
    #endregion
    #region SetLocation
    public static void SetLocation(Control control, Point value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Location = value));
            return;
        }
        control.Location = value;
    }
    #endregion
    #region SetSize
    /// <summary>
    /// Builds a Size and leaves the thread check to the Size overload.
    /// </summary>
    public static void SetSize(Control control, int width, int height) {
        SetSize(control, new Size(width, height));
    }

    public static void SetSize(Control control, Size value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Size = value));
            return;
        }
        control.Size = value;
    }
    #endregion
    #region SetText
    public static void SetText(Control control, string text) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Text = text));
            return;
        }
        control.Text = text;
    }

    /// <summary>
    /// Overload resolution picks this overload over SetText(Control) whenever the argument's static
    /// type is TextBox or a subclass. After the text is replaced, the caret moves to its end; for
    /// example, "abc" sets SelectionStart to 3.
    /// </summary>
    public static void SetText(TextBox control, string text) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => {
                control.Text = text;
                control.SelectionStart = control.Text.Length;
            }));
        } else {
            control.Text = text;
            control.SelectionStart = control.Text.Length;
        }
    }
    #endregion
    #region SetTopMost
    public static void SetTopMost(Form control, bool value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.TopMost = value));
            return;
        }
        control.TopMost = value;
    }
    #endregion
    #region SetValue
    /// <summary>
    /// Sets Text exactly as SetText(Control, string) does.
    /// </summary>
    public static void SetValue(Control control, string value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Text = value));
            return;
        }
        control.Text = value;
    }

    /// <summary>
    /// An index of -1 clears the selection; any other index outside 0 to Items.Count - 1 makes
    /// SelectedIndex throw ArgumentOutOfRangeException.
    /// </summary>
    public static void SetValue(ComboBox control, int value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.SelectedIndex = value));
            return;
        }
        control.SelectedIndex = value;
    }

    /// <summary>
    /// The int widens to decimal; a value outside Minimum to Maximum throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static void SetValue(NumericUpDown control, int value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Value = value));
            return;
        }
        control.Value = value;
    }

    /// <summary>
    /// The previous Image is replaced but not disposed here.
    /// </summary>
    public static void SetValue(PictureBox control, Image value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Image = value));
            return;
        }
        control.Image = value;
    }

    /// <summary>
    /// A bar of 1 sets the first bar; every other value, such as 0 or 2, sets the second. Maximum,
    /// Minimum and Value are assigned in that order. The item must be on a strip, because its
    /// current parent supplies the thread check.
    /// </summary>
    public static void SetValue(TToolStripDblProgress sender, int bar, int minimum, int maximum, int value) {
        if (sender.GetCurrentParent().InvokeRequired) {
            sender.GetCurrentParent().Invoke(new MethodInvoker(() => {
                if (bar == 1) {
                    sender.Maximum1 = maximum;
                    sender.Minimum1 = minimum;
                    sender.Value1 = value;
                } else {
                    sender.Maximum2 = maximum;
                    sender.Minimum2 = minimum;
                    sender.Value2 = value;
                }
            }));
            return;
        }
        if (bar == 1) {
            sender.Maximum1 = maximum;
            sender.Minimum1 = minimum;
            sender.Value1 = value;
        } else {
            sender.Maximum2 = maximum;
            sender.Minimum2 = minimum;
            sender.Value2 = value;
        }
    }

    /// <summary>
    /// Same bar rule as the overload above, but only the range is set and the current value is left
    /// untouched.
    /// </summary>
    public static void SetValue(TToolStripDblProgress sender, int bar, int minimum, int maximum) {
        if (sender.GetCurrentParent().InvokeRequired) {
            sender.GetCurrentParent().Invoke(new MethodInvoker(() => {
                if (bar == 1) {
                    sender.Maximum1 = maximum;
                    sender.Minimum1 = minimum;
                } else {
                    sender.Maximum2 = maximum;
                    sender.Minimum2 = minimum;
                }
            }));
            return;
        }
        if (bar == 1) {
            sender.Maximum1 = maximum;
            sender.Minimum1 = minimum;
        } else {
            sender.Maximum2 = maximum;
            sender.Minimum2 = minimum;
        }
    }

    /// <summary>
    /// Same bar rule, setting only the value; the range set earlier is left as it is.
    /// </summary>
    public static void SetValue(TToolStripDblProgress sender, int bar, int value) {
        if (sender.GetCurrentParent().InvokeRequired) {
            sender.GetCurrentParent().Invoke(new MethodInvoker(() => {
                if (bar == 1) {
                    sender.Value1 = value;
                } else {
                    sender.Value2 = value;
                }
            }));
            return;
        }
        if (bar == 1) {
            sender.Value1 = value;
        } else {
            sender.Value2 = value;
        }
    }
    #endregion
    #region GetValue
    /// <summary>
    /// Gives the selected item's ToString, or an empty string when SelectedItem is null.
    /// </summary>
    public static string GetValue(ListBox sender) {
        var rv = string.Empty;
        if (sender.InvokeRequired) {
            sender.Invoke(new MethodInvoker(() => rv = sender.SelectedItem == null ? string.Empty : sender.SelectedItem.ToString()));
        } else {
            rv = sender.SelectedItem == null ? string.Empty : sender.SelectedItem.ToString();
        }
        return rv;
    }

    /// <summary>
    /// SelectedIndex is -1 when nothing is selected, so -1 is returned on both paths in that case.
    /// </summary>
    public static int GetValue(ComboBox sender) {
        var rv = -1;
        if (sender.InvokeRequired) {
            sender.Invoke(new MethodInvoker(() => rv = sender.SelectedIndex));
        } else {
            rv = sender.SelectedIndex;
        }
        return rv;
    }
    #endregion
    #region SetVisible
    public static void SetVisible(Control control, bool value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Visible = value));
            return;
        }
        control.Visible = value;
    }

    /// <summary>
    /// Setting Visible to false hides the form without closing or disposing it, and true shows it
    /// again.
    /// </summary>
    public static void SetVisible(Form control, bool value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => {
                if (value) {
                    control.Visible = value;
                } else {
                    control.Visible = value;
                }
            }));
            return;
        }
        if (value) {
            control.Visible = value;
        } else {
            control.Visible = value;
        }
    }
    #endregion
    #region SetWidth
    /// <summary>
    /// Width is set directly; as with SetHeight, anchoring or docking of the control can still
    /// resize it later.
    /// </summary>
    public static void SetWidth(Control control, int value) {
        if (control.InvokeRequired) {
            control.Invoke(new MethodInvoker(() => control.Width = value));
            return;
        }
        control.Width = value;
    }
    #endregion
}
