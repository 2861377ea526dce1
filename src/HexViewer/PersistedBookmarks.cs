using System.Collections.Generic;
using System.Drawing;
using SyveNor;

namespace HexViewer
{
    /// <summary>
    /// The bookmarks of the files opened during the run, and the brushes and pens that paint
    /// them, cached by key.
    /// </summary>
    public class PersistedBookmarks
    {
        private static readonly PersistedBookmarks m_Instance = new PersistedBookmarks();

        public static PersistedBookmarks Instance
        {
            get { return m_Instance; }
        }

        private PersistedBookmarks()
        {
        }

        public Bookmarks ActiveBookmarks { get; } = new Bookmarks();

        public Dictionary<string, SolidBrush> BookmarkBrushes { get; } = new Dictionary<string, SolidBrush>();

        public Dictionary<string, Pen> BookmarkPens { get; } = new Dictionary<string, Pen>();

        /// <summary>The fill of a bookmark: its colour at its alpha.</summary>
        public SolidBrush GetBookmarkBrush(BookmarkItem item)
        {
            string key = item.Color.ToArgb() + "/" + item.Alpha;
            SolidBrush brush;
            if (!BookmarkBrushes.TryGetValue(key, out brush))
            {
                brush = new SolidBrush(Color.FromArgb(item.Alpha, item.Color));
                BookmarkBrushes.Add(key, brush);
            }
            return brush;
        }

        /// <summary>The outline of a bookmark: its colour, 1.5 times as opaque as the fill.</summary>
        public Pen GetBookmarkPen(BookmarkItem item)
        {
            string key = item.Color.ToArgb() + "/" + item.Alpha;
            Pen pen;
            if (!BookmarkPens.TryGetValue(key, out pen))
            {
                pen = new Pen(Color.FromArgb((int)System.Math.Min(1.5 * item.Alpha, 255), item.Color), 2);
                BookmarkPens.Add(key, pen);
            }
            return pen;
        }

        /// <summary>
        /// Disposes the cached brushes and pens and empties the caches. The named address ranges'
        /// entry, shared by every view, goes too only with includeNamedRanges.
        /// </summary>
        public void DisposeBrushesAndPens(bool includeNamedRanges)
        {
            foreach (var key in new List<string>(BookmarkBrushes.Keys))
            {
                if (!includeNamedRanges && key == "$NamedAddressRanges$") continue;
                BookmarkBrushes[key].Dispose();
                BookmarkBrushes.Remove(key);
            }
            foreach (var key in new List<string>(BookmarkPens.Keys))
            {
                if (!includeNamedRanges && key == "$NamedAddressRanges$") continue;
                BookmarkPens[key].Dispose();
                BookmarkPens.Remove(key);
            }
        }
    }
}
