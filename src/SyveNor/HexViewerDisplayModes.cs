/*
 * Enums selecting how addresses and data are shown; they hold no logic.
 */
namespace SyveNor
{
    public enum AddressViewMode
    {
        Hex,
        Decimal
    };

    public enum HexViewerDataDispalyMode
    {
        /// <summary>
        /// Explicit 0 makes Hexadecimal the default value of this enum.
        /// </summary>
        Hexadecimal = 0,
        Binary,
        Decimal1,
        UInt16BE,
        UInt16LE,
        Octal,
        Text_Ascii,
        Text_Unicode,
        Text_Big_Endian_Unicode
    }
}
