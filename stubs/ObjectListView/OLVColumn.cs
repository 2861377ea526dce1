// Stand-in for the ObjectListView library's column (namespace BrightIdeasSoftware): only the
// members SyveNor calls.
using System;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A column of an ObjectListView. Its cells show what AspectGetter gets from each row,
    /// formatted by AspectToStringFormat. A width limit of -1 means no limit.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
            IsVisible = true;
            MinimumWidth = -1;
            MaximumWidth = -1;
        }

        /// <summary>
        /// Whether the column is shown; ObjectListView.RebuildColumns applies a change.
        /// </summary>
        public bool IsVisible { get; set; }

        public int MinimumWidth { get; set; }

        public int MaximumWidth { get; set; }

        public AspectGetterDelegate AspectGetter { get; set; }

        /// <summary>
        /// A composite format such as "{0:X2}" for the value; without it the value's ToString.
        /// </summary>
        public string AspectToStringFormat { get; set; }

        // The list has no cell editing, and the native header aligns its text by TextAlign; these
        // two are kept as set.
        public bool IsEditable { get; set; }

        public HorizontalAlignment HeaderTextAlign { get; set; }

        // The native header shows no tooltips; the text is kept as set.
        public string ToolTipText { get; set; }

        internal string GetStringValue(object row)
        {
            object value = AspectGetter == null ? null : AspectGetter(row);
            if (String.IsNullOrEmpty(AspectToStringFormat))
            {
                return value == null ? "" : value.ToString();
            }
            return String.Format(AspectToStringFormat, value);
        }
    }
}
