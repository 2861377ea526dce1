// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which no package
// registry here serves. It holds only the members SyveNor calls, written from those calls, on
// top of System.Windows.Forms.ListView as Mono implements it.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Gives the value a column shows for one row object.
    /// </summary>
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary>
    /// A list that shows objects: each row is one object of Objects, and each cell is what the
    /// cell's column gets from it. AllColumns holds every column, Columns the shown ones.
    /// </summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None
        }

        public enum CellEditActivateMode
        {
            None
        }

        private List<object> m_Objects = new List<object>();
        private readonly List<IOverlay> m_Overlays = new List<IOverlay>();
        private string m_EmptyListMsg;

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
            OverlayText = new TextOverlay();

            // Mono's list draws its rows on an inner control that covers the client area from its
            // top-left corner, and its scroll bars are inner controls too, so painting and
            // scrolling reach this list through them.
            MonoPart<Control>("item_control").Paint += ItemArea_Paint;
            MonoPart<ScrollBar>("h_scroll").Scroll += (s, e) => OnScroll(e);
            MonoPart<ScrollBar>("v_scroll").Scroll += (s, e) => OnScroll(e);
        }

        public List<OLVColumn> AllColumns { get; private set; }

        public IEnumerable Objects
        {
            get { return m_Objects; }
            set
            {
                m_Objects = value == null ? new List<object>() : value.Cast<object>().ToList();
                BuildRows();
            }
        }

        public object SelectedObject
        {
            get { return SelectedIndices.Count == 0 ? null : m_Objects[SelectedIndices[0]]; }
        }

        /// <summary>
        /// Shown in the middle of the list while it has no rows, in EmptyListMsgFont and the
        /// colour of OverlayText.
        /// </summary>
        public string EmptyListMsg
        {
            get { return m_EmptyListMsg; }
            set { m_EmptyListMsg = value; Invalidate(); }
        }

        public Font EmptyListMsgFont { get; set; }

        public TextOverlay OverlayText { get; private set; }

        // Settings of features this stand-in does not have (selecting, copying, filtering,
        // grouping, sorting and editing from the list's own menus and keys, hot-item tracking,
        // header wrapping). The callers only turn them off, or keep the list as it is.
        public bool CopySelectionOnControlC { get; set; }
        public bool CopySelectionOnControlCUsesDragSource { get; set; }
        public bool HasCollapsibleGroups { get; set; }
        public bool IsSearchOnSortColumn { get; set; }
        public bool SelectAllOnControlA { get; set; }
        public bool SelectColumnsMenuStaysOpen { get; set; }
        public bool SelectColumnsOnRightClick { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowCommandMenuOnRightClick { get; set; }
        public bool ShowFilterMenuOnRightClick { get; set; }
        public bool ShowItemCountOnGroups { get; set; }
        public bool ShowSortIndicators { get; set; }
        public bool SortGroupItemsByPrimaryColumn { get; set; }
        public bool UseFiltering { get; set; }
        public bool UseFilterIndicator { get; set; }
        public CellEditActivateMode CellEditActivation { get; set; }
        public bool CellEditUseWholeCell { get; set; }
        public bool UseHotItem { get; set; }
        public bool HeaderWordWrap { get; set; }

        /// <summary>
        /// Shows the columns of AllColumns whose IsVisible is set, in that order, and refills the
        /// rows to match.
        /// </summary>
        public void RebuildColumns()
        {
            BeginUpdate();
            Columns.Clear();
            foreach (var column in AllColumns)
            {
                if (column.IsVisible)
                {
                    Columns.Add(column);
                }
            }
            BuildRows();
            EndUpdate();
        }

        /// <summary>
        /// Draws the overlay over the list from now on, as it is now.
        /// </summary>
        public void RefreshOverlay(IOverlay overlay)
        {
            if (!m_Overlays.Contains(overlay))
            {
                m_Overlays.Add(overlay);
            }
            Invalidate();
        }

        /// <summary>
        /// Called when the user scrolls the list.
        /// </summary>
        protected virtual void OnScroll(ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Mono's list raises DoubleClick only for a double-click on one of its rows. A list with
        /// no rows of its own, whose owner draws them, gets it from the second click's MouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Clicks == 2 && Items.Count == 0)
            {
                OnDoubleClick(e);
            }
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            e.Item = MakeItem(m_Objects[e.ItemIndex]);
            base.OnRetrieveVirtualItem(e);
        }

        /// <summary>
        /// A column is kept within its MinimumWidth and MaximumWidth while the user sizes it.
        /// </summary>
        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            var column = (OLVColumn)Columns[e.ColumnIndex];
            if (column.MinimumWidth >= 0 && e.NewWidth < column.MinimumWidth)
            {
                e.NewWidth = column.MinimumWidth;
            }
            if (column.MaximumWidth >= 0 && e.NewWidth > column.MaximumWidth)
            {
                e.NewWidth = column.MaximumWidth;
            }
            base.OnColumnWidthChanging(e);
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        private void BuildRows()
        {
            if (VirtualMode)
            {
                VirtualListSize = m_Objects.Count;
                Invalidate();
                return;
            }
            BeginUpdate();
            Items.Clear();
            Items.AddRange(m_Objects.Select(MakeItem).ToArray());
            EndUpdate();
        }

        private ListViewItem MakeItem(object row)
        {
            return new ListViewItem(Columns.Cast<OLVColumn>().Select(c => c.GetStringValue(row)).ToArray());
        }

        private void ItemArea_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(e);

            var r = ClientRectangle;
            bool empty = VirtualMode ? VirtualListSize == 0 : Items.Count == 0;
            if (empty)
            {
                OverlayText.DrawText(e.Graphics, r, EmptyListMsg, EmptyListMsgFont ?? Font);
            }
            OverlayText.Draw(this, e.Graphics, r);
            foreach (var overlay in m_Overlays)
            {
                overlay.Draw(this, e.Graphics, r);
            }
        }

        private T MonoPart<T>(string field)
        {
            return (T)typeof(ListView).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }
    }

    /// <summary>
    /// An ObjectListView whose rows are made only when they are shown.
    /// </summary>
    public class FastObjectListView : ObjectListView
    {
        public FastObjectListView()
        {
            VirtualMode = true;
        }
    }
}
