using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace HexViewer
{
    public static class Utils
    {
        /// <summary>Which corners of a rectangle are rounded.</summary>
        public enum CornerRounding
        {
            /// <summary>The top-left and bottom-right corners.</summary>
            Top_Bottom,
            All
        }

        /// <summary>
        /// Fills the rectangle with the brush and outlines it with the pen, rounding the chosen
        /// corners with arcs of the given size.
        /// </summary>
        public static void DrawRoundedRectangle(Graphics g, Rectangle r, int radius, Pen pen, Brush fill, CornerRounding rounding)
        {
            radius = System.Math.Max(1, System.Math.Min(radius, System.Math.Min(r.Width, r.Height)));
            using (var path = new GraphicsPath())
            {
                path.AddArc(r.X, r.Y, radius, radius, 180, 90);
                if (rounding == CornerRounding.All)
                    path.AddArc(r.Right - radius, r.Y, radius, radius, 270, 90);
                else
                    path.AddLine(r.Right, r.Y, r.Right, r.Y);
                path.AddArc(r.Right - radius, r.Bottom - radius, radius, radius, 0, 90);
                if (rounding == CornerRounding.All)
                    path.AddArc(r.X, r.Bottom - radius, radius, radius, 90, 90);
                else
                    path.AddLine(r.X, r.Bottom, r.X, r.Bottom);
                path.CloseFigure();
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.FillPath(fill, path);
                g.DrawPath(pen, path);
                g.SmoothingMode = old;
            }
        }

        public static void DrawRoundedRectangle(Graphics g, Rectangle r, int radius, Pen pen, Color fill, CornerRounding rounding)
        {
            using (var brush = new SolidBrush(fill))
            {
                DrawRoundedRectangle(g, r, radius, pen, brush, rounding);
            }
        }

        /// <summary>Opens a file or a folder with the desktop's default program.</summary>
        public static void OpenFile(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                OpenWithDesktop(path);
            else
                Process.Start(path);
        }

        /// <summary>
        /// Hands a file to the desktop to open with another program: on Windows the "Open with"
        /// chooser, elsewhere the desktop's opener. The file itself is never run.
        /// </summary>
        public static void OpenWith(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                OpenWithDesktop(path);
            else
                Process.Start("rundll32.exe", "shell32.dll,OpenAs_RunDLL " + path);
        }

        /// <summary>Runs xdg-open, the opener of Linux desktops, on the path.</summary>
        private static void OpenWithDesktop(string path)
        {
            Process.Start(new ProcessStartInfo("xdg-open", "\"" + path.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
        }
    }
}
