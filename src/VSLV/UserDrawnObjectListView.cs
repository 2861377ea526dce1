/*
 * A list view built on FastObjectListView that hands painting and mouse-wheel handling to the code
 * hosting it. The constructor turns on user painting and double buffering, forces virtual mode and
 * switches off most of the base control's editing, grouping, filtering, sorting and menu features.
 * OnPaint only raises the Paint event, so nothing is drawn unless a handler draws it, and OnScroll
 * invalidates so those handlers run again after scrolling. Wheel messages are caught in WndProc,
 * turned into MouseEventArgs and raised as MouseWheelChanged instead of scrolling the list. After
 * size or column-width changes, the window style is read to report whether the horizontal scroll
 * bar is shown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using BrightIdeasSoftware;
using System.Drawing;
using System.Runtime.InteropServices;
using SyveNor;

namespace VSLV
{
    public class UserDrawnObjectListView: FastObjectListView
    {
        /// <summary>
        /// Index that makes GetWindowLong return the window style bits, which
        /// PossibleHScrollbarVisibilityChaged tests against WS_HSCROLL.
        /// </summary>
        const int GWL_STYLE = -16;
        const UInt32 WS_HSCROLL = 0x00100000;
        const UInt32 WS_VSCROLL = 0x00200000;

        private System.ComponentModel.IContainer components;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// Mirrors the key-state flags in the low word of a wheel message's WParam. WndProc maps
        /// the button flags onto MouseButtons and drops Shift and Control, so 0x15 (Left, Shift,
        /// Middle) becomes Left | Middle.
        /// </summary>
        enum MouseWheelButtons
        {
            None = 0,
            Left = 1,
            Right = 0x2,
            Shift = 0x4,
            Control = 0x8,
            Middle = 0x10,
            XButton1 = 0x20,
            XButton2 = 0x40
        }

        [Description("Raised every time control needs to be repainted")]
        [Browsable(true)]
        public event OnPaintEventHandler Paint;


        [Browsable(true)]
        public event OnNotifyEventHandler NotifyMessage;

        public event EventHandler<SyveNor.GenericEventArg<bool> > HScrollBarVisibilityChaged;

        [Browsable(true)]
        public event EventHandler<GenericEventArg<MouseEventArgs>> MouseWheelChanged;


        StringFormat StringFormat = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap | StringFormatFlags.NoClip);

        public UserDrawnObjectListView() : base()
        {
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint routes drawing through OnPaint, which here only
            // raises the Paint event.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            // With Selectable off, the control cannot receive focus.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, false);
            this.VirtualMode = true;
            base.OwnerDraw = false;
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, false);
            this.HideSelection = false;
            this.BorderStyle = BorderStyle.None;

            this.CopySelectionOnControlC = false;
            this.CopySelectionOnControlCUsesDragSource = false;
            this.HasCollapsibleGroups = false;
            this.IsSearchOnSortColumn = false;
            this.MultiSelect = false;
            this.SelectAllOnControlA = false;

            this.SelectColumnsMenuStaysOpen = false;
            this.SelectColumnsOnRightClick = false;
            this.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.None;

            this.ShowCommandMenuOnRightClick = false;
            this.ShowFilterMenuOnRightClick = false;

            this.ShowGroups = false;
            this.ShowItemCountOnGroups = false;
            this.ShowSortIndicators = false;
            this.SortGroupItemsByPrimaryColumn = false;
            this.UseFiltering = false;
            this.UseFilterIndicator = false;
            this.LabelEdit = false;
            this.LabelWrap = false;
            this.CellEditActivation = CellEditActivateMode.None;

            recalculateDrawingMetrics();

        }

        /// <summary>
        /// Hides the base OwnerDraw and exposes it read-only. The constructor sets it to false
        /// through base.
        /// </summary>
        public bool OwnerDraw
        {
            get { return base.OwnerDraw; }
        }

        public float LineHeight { get; set; }

        
        
        /// <summary>
        /// Visibility only takes effect when RebuildColumns runs, so each change rebuilds at once.
        /// Column indexes AllColumns, which includes hidden columns, and an index outside it
        /// throws.
        /// </summary>
        public void HideColumn(Int32 Column)
        {
            AllColumns[Column].IsVisible = false;
            this.RebuildColumns();
        }


        public void UnHideColumn(Int32 Column)
        {
            AllColumns[Column].IsVisible = true;
            this.RebuildColumns();
        }

        public bool GetColumnVisiblity(Int32 Column)
        {
            return AllColumns[Column].IsVisible;
        }

        /// <summary>
        /// Base painting is not called, so the list's own drawing never happens here. Only what
        /// Paint handlers draw with pe.Graphics comes from this method.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {

            Paint?.Invoke(this, pe);
        }

        /// <summary>
        /// Handlers see each notification before the base class acts on it.
        /// </summary>
        protected override void OnNotifyMessage(Message m)
        {
            NotifyMessage?.Invoke(m);
            base.OnNotifyMessage(m);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            
            base.OnSizeChanged(e);
            PossibleHScrollbarVisibilityChaged();

        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {


            base.OnColumnWidthChanged(e);
            PossibleHScrollbarVisibilityChaged();

        }

        /// <summary>
        /// Reads the live window style, which creates the handle if it does not exist yet. The
        /// event is raised on every call with the current state, whether or not it changed, and
        /// only when there is a subscriber.
        /// </summary>
        void PossibleHScrollbarVisibilityChaged()
        {
            int style = GetWindowLong(this.Handle, GWL_STYLE);

            if (HScrollBarVisibilityChaged != null)
            {
                var args = new SyveNor.GenericEventArg<bool>((style & WS_HSCROLL) == WS_HSCROLL, "Boolean value indicating scrollbar visibility");

                HScrollBarVisibilityChaged.Invoke(this, args);

            }
        }

        /// <summary>
        /// Both wheel messages end in the return below, so base.WndProc never sees them and the
        /// list does not scroll itself. Scrolling is left to MouseWheelChanged handlers, and with
        /// none the wheel does nothing.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            
            const int WM_MOUSEWHEEL = 0x20A;
            const int WM_MOUSEHWHEEL = 0x020E;


            switch (m.Msg)
            {
                case WM_MOUSEWHEEL: 
                case WM_MOUSEHWHEEL:
                    if (MouseWheelChanged != null)
                    {
                        // The high word of WParam is the signed wheel delta, and the arithmetic
                        // shift keeps its sign: 0xFF880000 becomes -120, one notch. It goes through
                        // long: in a 64-bit process it may lie above the int range, where a cast
                        // of the IntPtr to int throws.
                        var delta = (((int)(long)m.WParam) >> 16);

                        // The low byte of WParam holds the key-state flags listed in
                        // MouseWheelButtons.
                        var key = (((int)(long)m.WParam) & 0xFF);


                        // Y is the signed high word, and X is the low word cast to short so
                        // negative screen positions keep their sign: LParam 0x00C8FF9C gives x =
                        // -100, y = 200.
                        var y = (((int)(long)m.LParam) >> 16);
                        var x = (short)(((int)(long)m.LParam) & 0xFFFF);

                        var wheelkeys = (MouseWheelButtons)key;

                        var mouseButtons = MouseButtons.None;

                        if ((wheelkeys & MouseWheelButtons.Left) == MouseWheelButtons.Left)
                        {
                            mouseButtons |= MouseButtons.Left;
                        }
                        if ((wheelkeys & MouseWheelButtons.Right) == MouseWheelButtons.Right)
                        {
                            mouseButtons |= MouseButtons.Right;
                        }
                        if ((wheelkeys & MouseWheelButtons.Middle) == MouseWheelButtons.Middle)
                        {
                            mouseButtons |= MouseButtons.Middle;
                        }
                        if ((wheelkeys & MouseWheelButtons.XButton1) == MouseWheelButtons.XButton1)
                        {
                            mouseButtons |= MouseButtons.XButton1;
                        }
                        if ((wheelkeys & MouseWheelButtons.XButton2) == MouseWheelButtons.XButton2)
                        {
                            mouseButtons |= MouseButtons.XButton2;
                        }


                        // Per the message layout, the event's X is the low word of
                        // LParam and Y the high word; wheel messages give screen coordinates, not
                        // client ones.
                        var msea = new MouseEventArgs(mouseButtons, 1, x, y, delta);
                        var ea = new SyveNor.GenericEventArg<MouseEventArgs>(msea, "Mouse Scroll");

                        MouseWheelChanged?.Invoke(this, ea);


                    }
                    return;
                
                default: break;
            }

            base.WndProc(ref m);
        }

        


        /// <summary>
        /// Invalidating makes the whole view go through the Paint handlers again after each scroll.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs e)
        {

            this.Invalidate();


            base.OnScroll(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            recalculateDrawingMetrics();
            base.OnFontChanged(e);
        }

        private void recalculateDrawingMetrics()
        {
        }

        protected override void Dispose(bool disposing)
        {


            // components is created in InitializeComponent and disposed only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
