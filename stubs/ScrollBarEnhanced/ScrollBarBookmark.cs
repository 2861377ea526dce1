// Stand-in for the bookmarks of the enhanced scroll bar control (namespace SyveNor.WinForms)
// that SyveNor's hex view uses: only the members SyveNor calls.
using System;

namespace SyveNor.WinForms
{
    /// <summary>
    /// A mark beside a ScrollBarEnhanced's track at the position of Value.
    /// </summary>
    public class ScrollBarBookmark
    {
        private decimal m_Value;

        /// <summary>
        /// Raised when the mark moves, so a scroll bar showing it redraws.
        /// </summary>
        internal event EventHandler Changed;

        public string Name { get; set; }

        public decimal Value
        {
            get { return m_Value; }
            set
            {
                if (m_Value != value)
                {
                    m_Value = value;
                    OnChanged();
                }
            }
        }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A mark that spans the values from Value to EndValue.
    /// </summary>
    public class ValueRangeScrollBarBookmark : ScrollBarBookmark
    {
        private decimal m_EndValue;

        public decimal EndValue
        {
            get { return m_EndValue; }
            set
            {
                if (m_EndValue != value)
                {
                    m_EndValue = value;
                    OnChanged();
                }
            }
        }
    }
}
