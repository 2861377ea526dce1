using System.Collections.Generic;

namespace SyveNor
{
    /// <summary>
    /// Named regions of a disk or volume, such as partitions, supplied by the host. A plain file
    /// has none.
    /// </summary>
    public class NamedAddressRanges
    {
        private readonly List<NamedAddressRange> m_Ranges = new List<NamedAddressRange>();

        public int Count
        {
            get { return m_Ranges.Count; }
        }

        /// <summary>The ranges that overlap length bytes from start.</summary>
        public List<NamedAddressRange> RangeInfo(ulong start, int length)
        {
            return m_Ranges.FindAll(r => r.m_StartAddress < start + (ulong)length && start < r.m_StartAddress + r.m_Length);
        }
    }

    public class NamedAddressRange
    {
        public ulong m_StartAddress;
        public ulong m_Length;
        public string Name;
    }
}
