using System.Drawing;
using System.Windows.Forms;

namespace SyveNor
{
    /// <summary>
    /// This is a dummy user control displayed in place of the ObjectListView
    /// when we do not need a listview.
    /// This is faster than the ObjectListView, and using this dummyUserControl
    /// instead of recreating an ObjectListView control every when we need one w/o the column header
    /// is much faster.
    /// </summary>
    public partial class DummyUserControl : UserControl
    {
        /// <summary>
        /// Shown in place of a list view, so only the docked label carries the text, font and color
        /// set through the properties below.
        /// </summary>
        public DummyUserControl()
        {
            InitializeComponent();
        }

        public string Text
        {
            get { return labelText.Text; }
            set
            {
                labelText.Text = value;
                // The label shows only for non-empty text, so setting null or an empty string
                // leaves a blank control.
                labelText.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public Font Font
        {
            get { return labelText.Font; }
            set
            {
                labelText.Font = value;
            }
        }

        public Color ForeColor
        {
            get { return labelText.ForeColor; }
            set
            {
                labelText.ForeColor = value;
            }
        }
    }
}
