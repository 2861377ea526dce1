using System;
using System.Drawing;

namespace HexViewer
{
    /// <summary>
    /// How the visualizer lays a file's pixels out.
    /// </summary>
    public enum VisualizerDisplayMode
    {
        /// <summary>Row by row.</summary>
        Linear,
        /// <summary>Along a Hilbert curve in each square tile.</summary>
        Hilbert
    }

    /// <summary>
    /// A named map of the 256 byte values to colours.
    /// </summary>
    public class VisualizerColorMap
    {
        public VisualizerColorMap(string name, Color[] colors)
        {
            Name = name;
            Colors = colors;
        }

        public string Name { get; private set; }

        public Color[] Colors { get; private set; }

        /// <summary>0 is black, 255 is white.</summary>
        public static VisualizerColorMap Grey()
        {
            var colors = new Color[256];
            for (int i = 0; i < 256; i++)
                colors[i] = Color.FromArgb(i, i, i);
            return new VisualizerColorMap("Grey", colors);
        }

        /// <summary>The hues from red (0) through yellow, green and blue to violet (255).</summary>
        public static VisualizerColorMap Rainbow()
        {
            var colors = new Color[256];
            for (int i = 0; i < 256; i++)
            {
                // Hue 0..300 degrees in five sectors of 60; f is the position within the sector.
                double h = i * 5.0 / 256;
                int sector = (int)h;
                int f = (int)((h - sector) * 255);
                switch (sector)
                {
                    case 0: colors[i] = Color.FromArgb(255, f, 0); break;
                    case 1: colors[i] = Color.FromArgb(255 - f, 255, 0); break;
                    case 2: colors[i] = Color.FromArgb(0, 255, f); break;
                    case 3: colors[i] = Color.FromArgb(0, 255 - f, 255); break;
                    default: colors[i] = Color.FromArgb(f, 0, 255); break;
                }
            }
            return new VisualizerColorMap("Rainbow", colors);
        }

        /// <summary>Black through red and yellow to white.</summary>
        public static VisualizerColorMap Heat()
        {
            var colors = new Color[256];
            for (int i = 0; i < 256; i++)
                colors[i] = Color.FromArgb(Math.Min(255, i * 3), Math.Min(255, Math.Max(0, i * 3 - 255)), Math.Max(0, i * 3 - 510));
            return new VisualizerColorMap("Heat", colors);
        }
    }
}
