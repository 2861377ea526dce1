/*
 * Bundles what is known about one byte position: name, address, byte value, color, row and column,
 * plus an out-of-range flag.
 */
using System;
using System.Drawing;

namespace SyveNor.WinForms
{
    internal struct PositionDataItem
    {
        public bool OutOfRange { get; set; }
        public String Name { get; set; }
        public long Address { get; set; }

        public byte Value { get; set; }
        public Color Color { get; set; }
        
        public long Row { get; set; }

        public long Column { get; set; }
    }
}
