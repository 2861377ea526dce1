// Stand-in for the tooltip request of the enhanced scroll bar control (namespace
// SyveNor.WinForms) that SyveNor's hex view uses: only the members SyveNor calls.
using System;
using System.Collections.Generic;

namespace SyveNor.WinForms
{
    /// <summary>
    /// Asks the host for the tooltip at the mouse pointer: Value is the scroll value there and
    /// Bookmarks the marks under the pointer. An empty ToolTip shows none.
    /// </summary>
    public class TooltipNeededEventArgs : EventArgs
    {
        public TooltipNeededEventArgs(decimal value, List<ScrollBarBookmark> bookmarks)
        {
            Value = value;
            Bookmarks = bookmarks;
        }

        public decimal Value { get; private set; }

        public List<ScrollBarBookmark> Bookmarks { get; private set; }

        public string ToolTip { get; set; }
    }
}
