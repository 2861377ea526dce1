// Stand-in for the ObjectListView library's overlays and drag data (namespace
// BrightIdeasSoftware): only the members SyveNor calls.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Something drawn over a list, after its rows.
    /// </summary>
    public interface IOverlay
    {
        /// <summary>
        /// Draws into r, the list's client area; olv is the list, or null outside one.
        /// </summary>
        void Draw(ObjectListView olv, Graphics g, Rectangle r);
    }

    /// <summary>
    /// Text drawn in the middle of the area.
    /// </summary>
    public class TextOverlay : IOverlay
    {
        public TextOverlay()
        {
            TextColor = SystemColors.GrayText;
        }

        public string Text { get; set; }

        public Color TextColor { get; set; }

        public void Draw(ObjectListView olv, Graphics g, Rectangle r)
        {
            DrawText(g, r, Text, olv == null ? Control.DefaultFont : olv.Font);
        }

        internal void DrawText(Graphics g, Rectangle r, string text, Font font)
        {
            if (!string.IsNullOrEmpty(text))
            {
                TextRenderer.DrawText(g, text, font, r, TextColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }
    }

    /// <summary>
    /// An image whose bottom-right corner is InsetX from the right and InsetY from the bottom of
    /// the area. Nothing is drawn while Image is null.
    /// </summary>
    public class ImageOverlay : IOverlay
    {
        public Image Image { get; set; }

        public int InsetX { get; set; }

        public int InsetY { get; set; }

        public void Draw(ObjectListView olv, Graphics g, Rectangle r)
        {
            if (Image != null)
            {
                g.DrawImage(Image, new Rectangle(r.Right - InsetX - Image.Width, r.Bottom - InsetY - Image.Height, Image.Width, Image.Height));
            }
        }
    }

    /// <summary>
    /// The data of a drag that started in a list: the row objects dragged.
    /// </summary>
    public class OLVDataObject : DataObject
    {
        public OLVDataObject(IList modelObjects)
        {
            ModelObjects = modelObjects;
        }

        public IList ModelObjects { get; private set; }
    }
}
