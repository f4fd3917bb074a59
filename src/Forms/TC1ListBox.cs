/*
 * A list box that paints its own rows in the current theme's colours and lets the user rearrange,
 * delete, clear or duplicate entries with keyboard shortcuts or public methods. Because the draw
 * mode is fixed owner-draw, every visible row goes through OnDrawItem. OnKeyDown maps key
 * combinations onto the Move, Remove and Clear operations. Each move method takes the selected
 * item out, inserts it at its new position and selects it again there, so the same entry stays
 * highlighted after it moves.
 */
namespace ObveTec.Windows.Forms
{
    public class TC1ListBox : ListBox
    {
        public TC1ListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// Index can be -1, for example when an empty list is painted, so rows outside the item
        /// range are skipped instead of throwing.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (e.Index < 0) { return; }
            if (e.Index >= Items.Count) { return; }

            var item = Items[e.Index];

            var backcolour = e.BackColor;
            var forecolour = e.ForeColor;

            // The combo-box edit area and ordinary rows use the normal theme colours, and only the
            // selected row gets the hover colours.
            if (e.State.HasFlag(DrawItemState.ComboBoxEdit))
            {
                backcolour = ThemedForms.CurrentTheme.BackColour;
                forecolour = ThemedForms.CurrentTheme.FontColour;
            }
            else if (e.State.HasFlag(DrawItemState.Selected))
            {
                backcolour = ThemedForms.CurrentTheme.HoverBackColour;
                forecolour = ThemedForms.CurrentTheme.HoverFontColour;
            }
            else
            {
                backcolour = ThemedForms.CurrentTheme.BackColour;
                forecolour = ThemedForms.CurrentTheme.FontColour;
            }

            using var brush = new SolidBrush(backcolour);
            e.Graphics.FillRectangle(brush, e.Bounds);
            // The text sits vertically centred with no padding and ends in an ellipsis when it is
            // wider than the row. A null item is drawn as empty text.
            TextRenderer.DrawText(e.Graphics, item?.ToString() ?? string.Empty, Font, e.Bounds, forecolour, TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// Ctrl or Alt combined with Home, Up, Down or End moves the selected item. Delete removes
        /// it, and Ctrl+Shift+Delete clears the whole list.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Home:
                    if (e.Control || e.Alt)
                    {
                        MoveToTop();
                        // Suppressing the key marks it handled, so the list's own Home, Up, Down
                        // or End handling does not also move the selection.
                        e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.Up:
                    if (e.Control || e.Alt)
                    {
                        MoveUp();
                        e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.Down:
                    if (e.Control || e.Alt)
                    {
                        MoveDown();
                        e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.End:

                    if (e.Control || e.Alt)
                    {
                        MoveToBottom();
                        e.SuppressKeyPress = true;
                    }
                    break;

                case Keys.Delete:
                    if (e.Control && e.Shift)
                    {
                        Items.Clear();
                        e.SuppressKeyPress = true;
                    }
                    else
                    {
                        RemoveItem();
                        e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.Left:
                case Keys.Right:
                    break;
            }
        }

        public void MoveToTop()
        {
            // A SelectedIndex of 0 or less covers both the item already at the top and no
            // selection at all (-1).
            if (SelectedIndex <= 0) { return; }
            if (SelectedItem == null) { return; }

            var item = SelectedItem;
            var index = SelectedIndex;


            // Removing first and inserting at 0 shifts the earlier items down. With the item at
            // index 3, it lands at 0 and the old items 0 to 2 become 1 to 3.
            Items.RemoveAt(index);
            Items.Insert(0, item);

            SelectedIndex = 0;
        }
        public void MoveUp()
        {
            if (SelectedIndex <= 0) { return; }
            if (SelectedItem == null) { return; }

            var item = SelectedItem;
            var index = SelectedIndex;


            Items.RemoveAt(index);
            Items.Insert(index - 1, item);

            SelectedIndex = index - 1;
        }
        public void MoveDown()
        {
            // With no selection, SelectedIndex is -1 and passes this check, so the null check
            // below stops it.
            if (SelectedIndex >= Items.Count - 1) { return; }
            if (SelectedItem == null) { return; }


            var item = SelectedItem;
            var index = SelectedIndex;

            Items.RemoveAt(index);
            Items.Insert(index + 1, item);

            SelectedIndex = index + 1;
        }
        public void MoveToBottom()
        {
            // lastItemIndex is taken before the removal. With 5 items and the selection at 1, it
            // is 4. After RemoveAt the count is 4, so Insert(4) appends the item and the selection
            // moves to index 4.
            int lastItemIndex = Items.Count - 1;

            if (SelectedIndex >= Items.Count - 1) { return; }
            if (SelectedItem == null) { return; }

            var item = SelectedItem;
            var index = SelectedIndex;

            Items.RemoveAt(index);
            Items.Insert(lastItemIndex, item);

            SelectedIndex = lastItemIndex;
        }
        public void RemoveItem()
        {
            if (SelectedIndex < 0) { return; }

            var index = SelectedIndex;

            Items.RemoveAt(index);
            // After a removal, the index is clamped to the new last item. With 5 items and index 4
            // selected, the selection moves to 3. When the list becomes empty, the index is -1 and
            // the selection is cleared.
            if (index > Items.Count - 1) { index = Items.Count - 1; }
            SelectedIndex = index;
        }
        public void CopyItem()
        {
            if (SelectedIndex < 0) { return; }
            if (SelectedItem == null) { return; }

            var item = SelectedItem;

            // The selected entry is added again at the end of the list, and the selection moves to
            // the new last entry.
            Items.Add(item);
            SelectedIndex = Items.Count - 1;
        }
    }
}
