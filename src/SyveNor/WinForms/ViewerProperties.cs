using System.ComponentModel;

namespace SyveNor.WinForms
{
    #region Enums

    /// <summary>
    /// Describes sizes of each pixels in number of screen pixels.
    /// </summary>
    public enum ZoomFactorEnum
    {
        /// <summary>
        /// Single screen pixel
        /// </summary>
        [Description("1 Screen Pixel")]
        z1=1,
        /// <summary>
        /// 2 screen pixels
        /// </summary>
        [Description("2 Screen Pixels")]
        z2 = 2,
        /// <summary>
        /// 4 screen pixels
        /// </summary>
        [Description("4 Screen Pixels")]
        z4 = 4,
        /// <summary>
        /// 8 screen pixels
        /// </summary>
        [Description("8 Screen Pixels")]
        z8 = 8
    }

    /// <summary>
    /// Image width - in numbers of pixels.  Image might be squeezed in "y" but the most important data coherence is preserved in "x" dimension
    /// </summary>
    public enum PixelsPerLineEnum
    {
        /// <summary>
        /// 32 logical pixels
        /// </summary>
        [Description("32 Logical Pixels")]
        Pixels_32 = 32,
        /// <summary>
        /// 64 logical pixels
        /// </summary>
        [Description("64 Logical Pixels")]
        Pixels_64 = 64,
        /// <summary>
        /// 128 logical pixels
        /// </summary>
        [Description("128 Logical Pixels")]
        Pixels_128 = 128,
        /// <summary>
        /// 256 logical pixels
        /// </summary>
        [Description("256 Logical Pixels")]
        Pixels_256 = 256,
        /// <summary>
        /// 512 logical pixels
        /// </summary>
        [Description("512 Logical Pixels")]
        Pixels_512 = 512,
        /// <summary>
        /// 1024 logical pixels
        /// </summary>
        [Description("1024 Logical Pixels")]
        Pixels_1024 = 1024,
    }

    /// <summary>
    /// Bytes per logical pixel.
    /// </summary>
    public enum BytesPerPixel
    {
        /// <summary>
        /// 1 byte is represented as a single, fully saturated pixel.
        /// </summary>
        [Description("1 Byte per Logical Pixel")]
        Bytes_1 = 1,
        /// <summary>
        /// Average values of 2 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("2 Bytes per Logical Pixel")]
        Bytes_2 = 2,
        /// <summary>
        /// Average values of 4 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("4 Bytes per Logical Pixel")]
        Bytes_4 = 4,
        /// <summary>
        /// Average values of 8 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("8 Bytes per Logical Pixel")]
        Bytes_8 = 8,
        /// <summary>
        /// Average values of 16 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("16 Bytes per Logical Pixel")]
        Bytes_16 = 16,
        /// <summary>
        /// Average values of 32 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("32 Bytes per Logical Pixel")]
        Bytes_32 = 32,
        /// <summary>
        /// Average values of 64 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("64 Bytes per Logical Pixel")]
        Bytes_64 = 64,
        /// <summary>
        /// Average values of 128 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("128 Bytes per Logical Pixel")]
        Bytes_128 = 128,
        /// <summary>
        /// Average values of 256 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("256 Bytes per Logical Pixel")]
        Bytes_256 = 256,
        /// <summary>
        /// Average values of 512 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("512 Bytes per Logical Pixel")]
        Bytes_512 = 512,
        /// <summary>
        /// Average values of 1024 bytes is represented by a single, fully saturated pixel.
        /// </summary>
        [Description("1024 Bytes per Logical Pixel")]
        Bytes_1024 = 1024,
    }
    #endregion
    /// <summary>
    /// Settings object shown in a property grid. Each enum property uses
    /// EnumDescriptionTypeConverter so the grid lists the Description text instead of the member
    /// name.
    /// </summary>
    internal class ViewerProperties
    {
        /// <summary>
        /// The enum value is the on-screen edge length of one logical pixel. For example, z4 with
        /// Pixels_128 makes a 512 screen pixel wide image.
        /// </summary>
        [DisplayName("Logical Pixel Size")]
        [Description("Magnifying factor of each image pixels.")]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ZoomFactorEnum Zoom { get; set; }
        /// <summary>
        /// The enum value is the row length in logical pixels. The row count then follows from file
        /// size, density and width. For example, a 65536-byte file at Bytes_1 and Pixels_256 gives
        /// 256 rows.
        /// </summary>
        [DisplayName("Image Width")]
        [Description("Image width in logical pixels; Image height is defined by the file size")]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public PixelsPerLineEnum Width { get; set; }
        /// <summary>
        /// The enum value is the byte count averaged into one logical pixel. For example, with
        /// Bytes_16 a 4096-byte file yields 256 logical pixels.
        /// </summary>
        [Description("Pixel density; each image pixel represents average value of selected pixel number.")]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public BytesPerPixel Density { get; set; }
        /// <summary>
        /// The enum type is declared in HexViewer, unlike the other setting types here.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Rendering mode. Linear - pixels are rendered sequentially in rows; Hilbert - pixels are rendered using Hilbert transform.")]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [Browsable(true)]
        public HexViewer.VisualizerDisplayMode Mode { get; set; }

        /// <summary>
        /// The value is a map name picked from the list given to AvailableColorMapValues. The
        /// setter does not check it against that list.
        /// </summary>
        [TypeConverter(typeof(ListTypeConverter))]
        [Browsable(true)]
        [Description("Color map used to paint the image.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Color Map")]
        public string ColorMap { get; set; }

        [Browsable(false)]
        public string[] AvailableColorMapValues
        {
            // Write-only and hidden from the grid. The list is stored in a static field of
            // ListTypeConverter, so it is shared by every ViewerProperties instance, and the last
            // value assigned wins.
            set
            {
                // Set this before the grid shows ColorMap, or the drop-down has no choices to
                // offer.
                ListTypeConverter.AvaialbleValues = value;
            }
        }
    }


   
}
