/*
 * Carries one search request to FindinFile.FindInStream: the pattern bytes, an optional mask, how
 * to compare them (case, view mode, encoding) and which MemoryMappedStream to search, from where.
 * The constructor stores each argument and the properties only have getters, so the request's
 * fields are fixed once it is built.
 */
using System;

namespace SyveNor
{
    public class FindInStreamEventArgs : EventArgs
    {
        private MemoryMappedFiles.MemoryMappedStream m_StreamToSearch;
        private byte[] m_BinaryPatternToSearch;
        /// <summary>
        /// Null means plain byte comparison; otherwise each data byte is ANDed with the mask byte
        /// at the same index before comparing, and the mask is indexed up to the pattern's length.
        /// </summary>
        private byte[] m_BinarySearchPatternMask;
        private TextEncoding m_Encoding;
        private bool m_CaseSensitive;
        private HexOrTextViewMode m_ViewMode;
        private Int64 m_StartAddress;
        /// <summary>
        /// When false, StartAddress is ignored and FindinFile continues from the address just after
        /// its previous hit, or from 0 after a miss.
        /// </summary>
        private bool m_UseStartAddress;

        public FindInStreamEventArgs(byte[] SearchPattern, byte[] SearchMask, TextEncoding Encoding, bool CaseSensitive,
            HexOrTextViewMode ViewMode, MemoryMappedFiles.MemoryMappedStream StreamToSearch, Int64 StartAddress, bool UseStartAddress)
        {
            m_BinaryPatternToSearch = SearchPattern;
            m_BinarySearchPatternMask = SearchMask;
            m_Encoding = Encoding;
            m_CaseSensitive = CaseSensitive;
            m_ViewMode = ViewMode;
            m_StreamToSearch = StreamToSearch;
            m_StartAddress = StartAddress;
            m_UseStartAddress = UseStartAddress;
        }

        public MemoryMappedFiles.MemoryMappedStream StreamToSearch
        {
            get { return m_StreamToSearch; }
        }

        public byte[] SearchPattern
        {
            get { return m_BinaryPatternToSearch; }
        }

        public byte[] SearchMask
        {
            get { return m_BinarySearchPatternMask; }
        }

        public TextEncoding Encoding
        {
            get { return m_Encoding; }
        }

        public bool CaseSensitive
        {
            get { return m_CaseSensitive; }
        }

        public HexOrTextViewMode ViewMode
        {
            get { return m_ViewMode; }
        }

        public Int64 StartAddress
        {
            get { return m_StartAddress; }
        }

        public bool UseStartAddress
        {
            get { return m_UseStartAddress; }
        }
    }
}
