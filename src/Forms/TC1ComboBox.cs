/*
 * Paints each combo box item in theme colours instead of system colours. The constructor turns on
 * owner drawing, so the control calls OnDrawItem once per visible item. OnDrawItem skips indexes
 * outside Items, chooses colours from CurrentTheme, fills the item bounds, and then draws the item
 * text.
 */
using System.Drawing;
using System.Windows.Forms;
using ObveTec.Windows.ThemedForms;

namespace ObveTec.Windows.Forms;

public class TC1ComboBox : ComboBox {
    #region constructor
    public TC1ComboBox() {
        DrawMode = DrawMode.OwnerDrawFixed;
    }
    #endregion
    #region Override Methods
    protected override void OnDrawItem(DrawItemEventArgs e) {
        base.OnDrawItem(e);
        // e.Index is -1 when there is no item to draw, for example an empty edit area.
        if (e.Index < 0) {
            return;
        }
        if (e.Index >= Items.Count) {
            return;
        }
        var obj = Items[e.Index];
        var bkColor = e.BackColor;
        var frColor = e.ForeColor;
        // ComboBoxEdit is tested before Selected, so the edit area gets the normal theme colours
        // even when Selected is also set.
        if (e.State.HasFlag(DrawItemState.ComboBoxEdit)) {
            bkColor = CurrentTheme.BackColour;
            frColor = CurrentTheme.FontColour;
        } else if (e.State.HasFlag(DrawItemState.Selected)) {
            bkColor = CurrentTheme.HoverBackColour;
            frColor = CurrentTheme.HoverFontColour;
        } else {
            bkColor = CurrentTheme.BackColour;
            frColor = CurrentTheme.FontColour;
        }
        using var brush = new SolidBrush(bkColor);
        e.Graphics.FillRectangle(brush, e.Bounds);
        TextRenderer.DrawText(e.Graphics, obj?.ToString() ?? string.Empty, Font, e.Bounds, frColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
    }
    #endregion
}
