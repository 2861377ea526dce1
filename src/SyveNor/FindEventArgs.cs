/*
 * Bundles the parameters of a search request, and separately a target address, into read-only
 * event-argument objects. FindEventArgs takes every value once through its constructor and exposes
 * each through a get-only property, so a handler sees exactly what the raiser passed;
 * ShowLocationEventArgs does the same for a single address.
 */
namespace SyveNor
{
    public class FindEventArgs: System.EventArgs
    {
        private VeryGenericStream m_Stream;
        private byte[] m_BinaryPatternToSearch;
        private byte[] m_BinarySearchPatternMask;
        private TextEncoding m_Encoding;
        private bool m_CaseSensitive;
        private HexOrTextViewMode m_ViewMode;
        private long m_StartAddress;
        private bool m_UseStartAddress;

        /// <summary>
        /// The arrays are stored by reference, so any changes the caller makes to Seq or Mask after
        /// construction show through SearchPattern and SearchMask.
        /// </summary>
        public FindEventArgs(byte[] Seq, byte[] Mask, TextEncoding Encoding, bool CaseSensitive,
            HexOrTextViewMode ViewMode, VeryGenericStream Stream, long StartAddress,
            bool UseStartAddress)
        {
            this.m_BinaryPatternToSearch = Seq;
            this.m_BinarySearchPatternMask = Mask;
            this.m_Encoding = Encoding;
            this.m_CaseSensitive = CaseSensitive;
            this.m_ViewMode = ViewMode;
            this.m_Stream = Stream;
            this.m_StartAddress = StartAddress;
            this.m_UseStartAddress = UseStartAddress;
        }

        public VeryGenericStream Stream
        {
            get { return this.m_Stream; }
        }

        public byte[] SearchPattern
        {
            get { return this.m_BinaryPatternToSearch; }
        }

        public byte[] SearchMask
        {
            get { return this.m_BinarySearchPatternMask; }
        }

        public TextEncoding Encoding
        {
            get { return this.m_Encoding; }
        }

        public bool CaseSensitive
        {
            get { return this.m_CaseSensitive; }
        }

        public HexOrTextViewMode ViewMode
        {
            get { return this.m_ViewMode; }
        }

        /// <summary>
        /// StartAddress is stored regardless of UseStartAddress, and nothing here checks one
        /// against the other or validates the address range.
        /// </summary>
        public long StartAddress
        {
            get { return this.m_StartAddress; }
        }

        public bool UseStartAddress
        {
            get { return this.m_UseStartAddress; }
        }
    }

    public class ShowLocationEventArgs: System.EventArgs
    {
        long m_Address;
        public ShowLocationEventArgs(long Address)
        {
            m_Address = Address;
        }
        public long Address
        {
            get{ return m_Address; }
        }
    }
}
