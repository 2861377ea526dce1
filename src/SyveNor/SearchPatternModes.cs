namespace SyveNor
{
    /// <summary>
    /// How a text pattern is turned into bytes and how data is decoded back for the
    /// case-insensitive search.
    /// </summary>
    public enum TextEncoding
    {
        ASCII,
        BigEndianUnicode,
        Unicode,
        UTF8
    }

    /// <summary>
    /// Which tab of the pattern input box the pattern came from. HEX and BINARY (the masked
    /// pattern) are compared byte by byte; TEXT is compared as text, ignoring case unless the
    /// search is case-sensitive.
    /// </summary>
    public enum HexOrTextViewMode
    {
        HEX,
        TEXT,
        BINARY
    }
}
