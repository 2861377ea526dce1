using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SyveNor.WinForms
{
    /// <summary>
    /// The Hilbert curve over an n by n square (n a power of two), and the drawing of byte values
    /// as pixels, along that curve or row by row.
    /// </summary>
    public class Hilbert
    {
        /// <summary>
        /// Index on the curve of the cell (x, y). A cell outside the square has no index and gives
        /// cellCount, the index just past the last cell.
        /// </summary>
        public static int xy2d(int n, int x, int y, int cellCount)
        {
            if (x < 0 || y < 0 || x >= n || y >= n)
            {
                return cellCount;
            }
            int d = 0;
            for (int s = n / 2; s > 0; s /= 2)
            {
                int rx = (x & s) > 0 ? 1 : 0;
                int ry = (y & s) > 0 ? 1 : 0;
                d += s * s * ((3 * rx) ^ ry);
                rotate(n, ref x, ref y, rx, ry);
            }
            return d;
        }

        /// <summary>
        /// The cell (x, y) at index d on the curve.
        /// </summary>
        public static void d2xy(int n, int d, ref int x, ref int y)
        {
            x = 0;
            y = 0;
            for (int s = 1; s < n; s *= 2)
            {
                int rx = 1 & (d / 2);
                int ry = 1 & (d ^ rx);
                rotate(s, ref x, ref y, rx, ry);
                x += s * rx;
                y += s * ry;
                d /= 4;
            }
        }

        /// <summary>
        /// Turns a quadrant so that the curve's sub-squares join end to start.
        /// </summary>
        private static void rotate(int n, ref int x, ref int y, int rx, int ry)
        {
            if (ry == 0)
            {
                if (rx == 1)
                {
                    x = n - 1 - x;
                    y = n - 1 - y;
                }
                int t = x;
                x = y;
                y = t;
            }
        }

        /// <summary>
        /// A width by width image with map[values[i]] at the i-th cell of the curve. Cells past
        /// the values stay transparent; with no values there is no image (null).
        /// </summary>
        public Image DrawHilbert(int width, byte[] values, Color[] map)
        {
            if (values == null || values.Length == 0)
            {
                return null;
            }
            var pixels = new int[width * width];
            int x = 0, y = 0;
            for (int i = 0; i < values.Length && i < pixels.Length; i++)
            {
                d2xy(width, i, ref x, ref y);
                pixels[y * width + x] = map[values[i]].ToArgb();
            }
            return toBitmap(width, width, pixels);
        }

        /// <summary>
        /// An image width pixels wide with map[values[i]] row by row; it is as high as the values
        /// need. With no values there is no image (null).
        /// </summary>
        public Image DrawLinear(int width, byte[] values, Color[] map)
        {
            if (values == null || values.Length == 0)
            {
                return null;
            }
            var pixels = new int[(values.Length + width - 1) / width * width];
            for (int i = 0; i < values.Length; i++)
            {
                pixels[i] = map[values[i]].ToArgb();
            }
            return toBitmap(width, pixels.Length / width, pixels);
        }

        private static Bitmap toBitmap(int width, int height, int[] pixels)
        {
            var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            var data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int row = 0; row < height; row++)
            {
                Marshal.Copy(pixels, row * width, data.Scan0 + row * data.Stride, width);
            }
            bmp.UnlockBits(data);
            return bmp;
        }
    }
}
