using System;
using System.Text;

namespace SyveNor
{
    public enum Endianness
    {
        LittleEndian,
        BigEndian
    }

    /// <summary>
    /// Whether an unsigned or octal number is padded with leading zeros to the width of its
    /// largest value.
    /// </summary>
    public enum UintFormat
    {
        None,
        ZeroPadded
    }

    /// <summary>
    /// Formats one value of 1, 2, 4 or 8 bytes read from a byte array. Bytes past the end of the
    /// array count as 0, so the last value of a short line still formats.
    /// </summary>
    public static class Converters
    {
        public static string toHex(byte[] data, int offset, int size, bool littleEndian, bool upperCase)
        {
            var sb = new StringBuilder(size * 2);
            string format = upperCase ? "X2" : "x2";
            for (int i = 0; i < size; i++)
            {
                int idx = littleEndian ? offset + size - 1 - i : offset + i;
                sb.Append(ByteAt(data, idx).ToString(format));
            }
            return sb.ToString();
        }

        public static string toUint(byte[] data, int offset, int size, bool littleEndian, UintFormat fmt)
        {
            string s = ToUlong(data, offset, size, littleEndian).ToString();
            if (fmt == UintFormat.ZeroPadded)
            {
                s = s.PadLeft(MaxValue(size).ToString().Length, '0');
            }
            return s;
        }

        public static string toOctal(byte[] data, int offset, int size, bool littleEndian, UintFormat fmt)
        {
            string s = ToOctalString(ToUlong(data, offset, size, littleEndian));
            if (fmt == UintFormat.ZeroPadded)
            {
                s = s.PadLeft(ToOctalString(MaxValue(size)).Length, '0');
            }
            return s;
        }

        private static byte ByteAt(byte[] data, int idx)
        {
            return idx >= 0 && idx < data.Length ? data[idx] : (byte)0;
        }

        /// <summary>The value of size bytes from offset, in the given byte order.</summary>
        internal static ulong ToUlong(byte[] data, int offset, int size, bool littleEndian)
        {
            ulong value = 0;
            for (int i = 0; i < size; i++)
            {
                int idx = littleEndian ? offset + size - 1 - i : offset + i;
                value = (value << 8) | ByteAt(data, idx);
            }
            return value;
        }

        /// <summary>The largest unsigned value of size bytes.</summary>
        internal static ulong MaxValue(int size)
        {
            return size >= 8 ? ulong.MaxValue : (1UL << (8 * size)) - 1;
        }

        private static string ToOctalString(ulong value)
        {
            return Convert.ToString(unchecked((long)value), 8);
        }
    }
}
