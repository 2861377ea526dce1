/*
 * Caches solid brushes and pens by their combined ARGB value, so that repeated drawing with the
 * same colour and alpha reuses one object instead of creating a new one on each call. A single
 * shared instance holds two dictionaries. Each getter builds its object on the first request and
 * returns the stored one after that. Entries are never removed or disposed here.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Common_HV_Settings
{
    /// <summary>
    /// Brushes and pens of one colour and alpha, made once and shared.
    /// </summary>
    public class PensAndBrushes
    {
        private static readonly PensAndBrushes m_Instance = new PensAndBrushes();

        private readonly Dictionary<int, Brush> m_Brushes = new Dictionary<int, Brush>();
        private readonly Dictionary<int, Pen> m_Pens = new Dictionary<int, Pen>();

        public static PensAndBrushes Instance
        {
            get { return m_Instance; }
        }

        public Brush GetBrush(Color color, byte alpha)
        {
            // Color.FromArgb(alpha, color) replaces the colour's own alpha, so red at alpha 128
            // and red at alpha 255 get separate keys. Two named colours with the same ARGB value
            // share one entry.
            int key = Color.FromArgb(alpha, color).ToArgb();
            Brush brush;
            if (!m_Brushes.TryGetValue(key, out brush))
            {
                brush = new SolidBrush(Color.FromArgb(alpha, color));
                m_Brushes.Add(key, brush);
            }
            return brush;
        }

        public Pen GetPen(Color color, byte alpha)
        {
            int key = Color.FromArgb(alpha, color).ToArgb();
            Pen pen;
            if (!m_Pens.TryGetValue(key, out pen))
            {
                pen = new Pen(Color.FromArgb(alpha, color));
                m_Pens.Add(key, pen);
            }
            return pen;
        }
    }
}
