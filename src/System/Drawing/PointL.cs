/*
 * Defines 64-bit point and size value types for coordinate arithmetic that would overflow int.
 * PointL supports scaling, division, shifting by a SizeL, and value equality. SizeL only carries
 * the two lengths that PointL adds or subtracts.
 */
namespace System.Drawing
{
    /// <summary>
    /// A point with 64-bit coordinates, for canvases taller than the int range.
    /// </summary>
    public struct PointL
    {
        /// <summary>
        /// Equal to the default struct, so both coordinates are 0.
        /// </summary>
        public static readonly PointL Empty = new PointL();

        public PointL(long x, long y)
        {
            X = x;
            Y = y;
        }

        public long X { get; set; }

        public long Y { get; set; }

        /// <summary>Scales both coordinates; the result is truncated toward zero.</summary>
        public static PointL operator *(PointL p, decimal factor)
        {
            // The product is computed in decimal and then cast, so (7, -7) * 0.5m gives (3, -3),
            // not (4, -4).
            return new PointL((long)(p.X * factor), (long)(p.Y * factor));
        }

        public static PointL operator /(PointL p, int divisor)
        {
            // Long division also truncates toward zero, so (7, -7) / 2 gives (3, -3). A divisor of
            // 0 throws DivideByZeroException.
            return new PointL(p.X / divisor, p.Y / divisor);
        }

        public static PointL operator +(PointL p, SizeL s)
        {
            return new PointL(p.X + s.Width, p.Y + s.Height);
        }

        public static PointL operator -(PointL p, SizeL s)
        {
            return new PointL(p.X - s.Width, p.Y - s.Height);
        }

        public static bool operator ==(PointL a, PointL b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(PointL a, PointL b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Boxed values of any other type, and null, compare unequal.
            return obj is PointL && this == (PointL)obj;
        }

        public override int GetHashCode()
        {
            // Both coordinates are folded into one long before hashing, so points that compare
            // equal always hash alike.
            return (X * 31 + Y).GetHashCode();
        }
    }

    /// <summary>
    /// A size with 64-bit width and height.
    /// </summary>
    public struct SizeL
    {
        public SizeL(long width, long height)
        {
            Width = width;
            Height = height;
        }

        public long Width { get; set; }

        public long Height { get; set; }
    }
}
