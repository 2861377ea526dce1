using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PInvoke;
using SyveNor.WinForms;
using Xunit;

namespace SyveNor.Tests
{
    /// <summary>
    /// The visualizer: the Hilbert curve, and the picture FileViewer draws from a file's bytes.
    /// </summary>
    public class VisualizerTests : IDisposable
    {
        private readonly string m_File = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(m_File);
        }

        [Fact]
        public void HilbertCurveVisitsEachCellOnceByNeighbours()
        {
            foreach (int n in new[] { 2, 32, 256 })
            {
                int px = 0, py = 0;
                for (int d = 0; d < n * n; d++)
                {
                    int x = 0, y = 0;
                    Hilbert.d2xy(n, d, ref x, ref y);
                    Assert.Equal(d, Hilbert.xy2d(n, x, y, n * n));
                    if (d > 0)
                        Assert.Equal(1, Math.Abs(x - px) + Math.Abs(y - py));
                    px = x;
                    py = y;
                }
                // A cell off the square lies past the curve's end.
                Assert.Equal(n * n, Hilbert.xy2d(n, n, 0, n * n));
            }
        }

        private static void Choose(FileViewer viewer, string menu, string item)
        {
            var sub = (ToolStripMenuItem)viewer.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == menu);
            sub.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        /// <summary>
        /// Two tiles and a part of a third: every pixel of the image shows the colour of the
        /// average of the bytes it stands for, at its place in the row-by-row or Hilbert layout.
        /// </summary>
        [Theory]
        [InlineData("Linear", 1)]
        [InlineData("Hilbert", 1)]
        [InlineData("Linear", 4)]
        public void ImageShowsEachPixelsBytes(string mode, int density)
        {
            const int width = 32;
            var data = Enumerable.Range(0, width * width * 2 + 100).Select(i => (byte)(i * 7 + i / 5)).ToArray();
            File.WriteAllBytes(m_File, data);
            var stream = new VeryGenericStream();
            Assert.True(stream.LoadFromFile(m_File, 1, data.Length, EFileAccess.GENERIC_READ));

            using (var viewer = new FileViewer { ClientSize = new Size(200, 300) })
            {
                Choose(viewer, "Logical Pixel Size", "1 Screen Pixel");
                Choose(viewer, "Image Width", "32 Logical Pixels");
                Choose(viewer, "Density", density == 1 ? "1 Byte per Logical Pixel" : density + " Bytes per Logical Pixel");
                Choose(viewer, "Mode", mode);
                viewer.FileStream = stream;

                var image = (Bitmap)viewer.Image;
                int pixels = (data.Length + density - 1) / density;
                Assert.Equal(width, image.Width);
                Assert.Equal(mode == "Linear" ? (pixels + width - 1) / width : 3 * width, image.Height);
                for (int y = 0; y < image.Height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int index = mode == "Linear" ? y * width + x : y / width * width * width + Hilbert.xy2d(width, x, y % width, width * width);
                        if (index >= pixels)
                            continue;
                        var bytes = data.Skip(index * density).Take(density).ToArray();
                        Assert.Equal(viewer.ColorMap[bytes.Sum(b => b) / bytes.Length].ToArgb(), image.GetPixel(x, y).ToArgb());
                    }
                }
            }
        }

        /// <summary>
        /// A viewer made on a file name reads the plain file stream it opens: the tiles show the
        /// file's bytes and the current location reports the value of its byte.
        /// </summary>
        [Fact]
        public void ViewerOnFileNameDrawsAndReadsItsFile()
        {
            var data = Enumerable.Range(0, 100).Select(i => (byte)(i * 3)).ToArray();
            File.WriteAllBytes(m_File, data);
            var colors = HexViewer.Settings.Instance.ActiveVisualizerColorMap().Colors;
            using (var viewer = new FileViewer(m_File, PixelsPerLineEnum.Pixels_32, BytesPerPixel.Bytes_1, colors, 1) { ClientSize = new Size(200, 300) })
            {
                int value = -1;
                viewer.CurrentLocationChanged += (s, e) => value = e.Value;
                viewer.CurrentAddress = 37;
                Assert.Equal(data[37], value);
                var image = (Bitmap)viewer.Image;
                Assert.Equal(colors[data[37]].ToArgb(), image.GetPixel(5, 1).ToArgb());
            }
        }

        /// <summary>
        /// A new density keeps the current location on the same bytes: from one byte per pixel
        /// to two, pixel (10, 4) of a 32-pixel line, byte 138, becomes pixel (5, 2).
        /// </summary>
        [Fact]
        public void DensityKeepsTheCurrentBytes()
        {
            File.WriteAllBytes(m_File, new byte[2000]);
            var stream = new VeryGenericStream();
            Assert.True(stream.LoadFromFile(m_File, 1, 2000, EFileAccess.GENERIC_READ));
            using (var viewer = new FileViewer { ClientSize = new Size(200, 300) })
            {
                Choose(viewer, "Image Width", "32 Logical Pixels");
                viewer.FileStream = stream;
                viewer.CurrentAddress = 138;
                Choose(viewer, "Density", "2 Bytes per Logical Pixel");
                Assert.Equal(138, viewer.CurrentAddress);
            }
        }
    }
}
