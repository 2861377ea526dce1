using System.Collections.Generic;

namespace SyveNor
{
    /// <summary>
    /// The text of one cell of a painted line. With LineDecorationInfo null the cell is drawn as
    /// plain Text; otherwise it is drawn chunk by chunk, each chunk in its byte type's colour.
    /// </summary>
    public class SubitemTextInfo
    {
        public string Text { get; set; }

        public List<TextChunkInfo> LineDecorationInfo { get; set; }
    }

    /// <summary>
    /// One value of a data cell: its formatted text and the edit state of its bytes. When
    /// FormattedString is null the chunk is the Length characters of the cell's text from
    /// StartCharIdx.
    /// </summary>
    public class TextChunkInfo
    {
        public TextChunkInfo(int startCharIdx, int length, ByteType byteType, string formattedString)
        {
            StartCharIdx = startCharIdx;
            Length = length;
            ByteType = byteType;
            FormattedString = formattedString;
        }

        public int StartCharIdx { get; private set; }

        public int Length { get; private set; }

        public ByteType ByteType { get; private set; }

        public string FormattedString { get; private set; }
    }
}
