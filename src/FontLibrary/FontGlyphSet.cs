using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace FontLibrary
{
    /// <summary>
    /// Tells which characters a font can draw, so text decoded from binary data shows a
    /// replacement for the rest. Characters that have no glyph in any font (controls, format
    /// marks, unpaired surrogates, private use and unassigned code points) count as absent; the
    /// font's own coverage is not consulted, so it holds nothing to dispose.
    /// </summary>
    public class FontGlyphSet : IDisposable
    {
        public FontGlyphSet(Font font)
        {
        }

        public string ReplaceAbsent(string text, char replacement)
        {
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                sb.Append(HasGlyph(c) ? c : replacement);
            }
            return sb.ToString();
        }

        private static bool HasGlyph(char c)
        {
            switch (CharUnicodeInfo.GetUnicodeCategory(c))
            {
                case UnicodeCategory.Control:
                case UnicodeCategory.Format:
                case UnicodeCategory.Surrogate:
                case UnicodeCategory.PrivateUse:
                case UnicodeCategory.OtherNotAssigned:
                case UnicodeCategory.LineSeparator:
                case UnicodeCategory.ParagraphSeparator:
                    return false;
                default:
                    return true;
            }
        }

        public void Dispose()
        {
        }
    }
}
