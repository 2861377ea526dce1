/*
 * Reports which drop-down item is highlighted while the list is open. It does this by
 * owner-drawing each item and treating an item drawn in the Selected state as the highlighted one.
 * The last reported index is kept so redraws of the same item raise nothing. Closing the list
 * resets it to -1, so the next opening reports its first highlight even when it is the same item.
 */
using System;
using System.Windows.Forms;

namespace SyveNor.WinForms
{
    /// <summary>
    /// Combo box that tells, through DropdownItemSelected, which item the open drop-down list
    /// highlights before the choice is committed.
    /// </summary>
    public class ComboBoxExtended : ComboBox
    {
        public delegate void DropdownItemSelectedEventHandler(object sender, DropdownItemSelectedEventArgs e);

        public class DropdownItemSelectedEventArgs : EventArgs
        {
            public DropdownItemSelectedEventArgs(int index)
            {
                Index = index;
            }

            public int Index { get; private set; }
        }

        public event DropdownItemSelectedEventHandler DropdownItemSelected;

        private int m_HighlightedIndex = -1;

        public ComboBoxExtended()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();

            // Only while the list is open, so drawing the closed box's selected item raises
            // nothing.
            if (DroppedDown && (e.State & DrawItemState.Selected) != 0 && e.Index != m_HighlightedIndex)
            {
                m_HighlightedIndex = e.Index;
                if (DropdownItemSelected != null)
                {
                    DropdownItemSelected(this, new DropdownItemSelectedEventArgs(e.Index));
                }
            }
            base.OnDrawItem(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            m_HighlightedIndex = -1;
            base.OnDropDownClosed(e);
        }
    }
}
