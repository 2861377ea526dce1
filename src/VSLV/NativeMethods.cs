using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace VSLV
{
    /// <summary>
    /// Header and scroll geometry of a list in details view, computed from its columns and its
    /// scroll state. Under Mono a list's header and scroll bars are inner controls of the list,
    /// so the scroll state is read from those.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// The top-left corner of the header of column col; see GetHeaderRectangle.
        /// </summary>
        public static Point GetHeaderPositon(ListView lv, int col)
        {
            return GetHeaderRectangle(lv, col).Location;
        }

        /// <summary>
        /// The header of column col (an index into lv.Columns) in client coordinates before
        /// horizontal scrolling: the columns lie side by side in display order. A column that
        /// does not exist gives an empty rectangle.
        /// </summary>
        public static Rectangle GetHeaderRectangle(ListView lv, int col)
        {
            if (col < 0 || col >= lv.Columns.Count)
            {
                return Rectangle.Empty;
            }
            var column = lv.Columns[col];
            int x = 0;
            foreach (ColumnHeader c in lv.Columns)
            {
                if (c.DisplayIndex < column.DisplayIndex)
                {
                    x += c.Width;
                }
            }
            return new Rectangle(x, 0, column.Width, InnerControl<Control>(lv, "header_control").Height);
        }

        /// <summary>
        /// How far the list is scrolled, in pixels, horizontally or vertically.
        /// </summary>
        public static int GetScrollPosition(ListView lv, bool horizontal)
        {
            return InnerControl<ScrollBar>(lv, horizontal ? "h_scroll" : "v_scroll").Value;
        }

        public static bool HasHorizontalScrollBar(ListView lv)
        {
            return InnerControl<ScrollBar>(lv, "h_scroll").Visible;
        }

        private static T InnerControl<T>(ListView lv, string field) where T : Control
        {
            return (T)typeof(ListView).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lv);
        }
    }
}
