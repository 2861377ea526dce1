// Stand-in for the enhanced scroll bar control (namespace SyveNor.WinForms) that SyveNor's hex
// view uses, a library no package registry here serves: a working vertical scroll bar with
// decimal values that draws its bookmarks as marks beside the track and asks its host for the
// tooltip under the mouse. Only the members SyveNor calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SyveNor.WinForms
{
    /// <summary>
    /// A vertical scroll bar. Like the Windows Forms one, the user can scroll Value from Minimum
    /// up to Maximum - LargeChange + 1; code can set it anywhere from Minimum to Maximum. A held
    /// button or track press repeats after InitialDelay, then every RepeatRate milliseconds.
    /// </summary>
    public class ScrollBarEnhanced : Control
    {
        // The marks take a strip at the left; the bar takes the rest.
        const int MarkStripWidth = 4;
        const int MinThumbHeight = 8;

        private decimal m_Value;
        private decimal m_Minimum;
        private decimal m_Maximum = 100;
        private decimal m_LargeChange = 10;
        private ObservableCollection<ScrollBarBookmark> m_Bookmarks;
        private readonly Timer m_RepeatTimer = new Timer();
        private readonly ToolTip m_ToolTip = new ToolTip();
        private decimal m_RepeatStep;
        // Where a track press is held, or -1 for a button press.
        private int m_PressY;
        private int m_DragOffset = -1;
        private string m_ShownToolTip;

        public event EventHandler ValueChanged;

        public event EventHandler<TooltipNeededEventArgs> ToolTipNeeded;

        public ScrollBarEnhanced()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            // Like a list's own scroll bar, a click leaves the focus where it was.
            SetStyle(ControlStyles.Selectable, false);
            Width = SystemInformation.VerticalScrollBarWidth + MarkStripWidth;
            SmallChange = 1;
            InitialDelay = 400;
            RepeatRate = 62;
            Bookmarks = new ObservableCollection<ScrollBarBookmark>();
            m_RepeatTimer.Tick += RepeatTimer_Tick;
        }

        public decimal Value
        {
            get { return m_Value; }
            set
            {
                var v = Math.Max(m_Minimum, Math.Min(m_Maximum, value));
                if (v != m_Value)
                {
                    m_Value = v;
                    Invalidate();
                    ValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public decimal Minimum
        {
            get { return m_Minimum; }
            set { m_Minimum = value; Value = m_Value; Invalidate(); }
        }

        public decimal Maximum
        {
            get { return m_Maximum; }
            set { m_Maximum = value; Value = m_Value; Invalidate(); }
        }

        public decimal SmallChange { get; set; }

        public decimal LargeChange
        {
            get { return m_LargeChange; }
            set { m_LargeChange = value; Invalidate(); }
        }

        public int InitialDelay { get; set; }

        public int RepeatRate { get; set; }

        public ObservableCollection<ScrollBarBookmark> Bookmarks
        {
            get { return m_Bookmarks; }
            set
            {
                if (m_Bookmarks != null)
                {
                    m_Bookmarks.CollectionChanged -= Bookmarks_CollectionChanged;
                }
                m_Bookmarks = value;
                if (m_Bookmarks != null)
                {
                    m_Bookmarks.CollectionChanged += Bookmarks_CollectionChanged;
                    Watch(m_Bookmarks);
                }
                Invalidate();
            }
        }

        private decimal Range
        {
            get { return Math.Max(1, m_Maximum - m_Minimum + 1); }
        }

        private decimal LastUserValue
        {
            get { return Math.Max(m_Minimum, m_Maximum - m_LargeChange + 1); }
        }

        private int BarLeft
        {
            get { return MarkStripWidth; }
        }

        private int ButtonHeight
        {
            get { return Math.Min(Width - BarLeft, Height / 2); }
        }

        private Rectangle Track
        {
            get { return new Rectangle(BarLeft, ButtonHeight, Width - BarLeft, Height - 2 * ButtonHeight); }
        }

        private Rectangle Thumb
        {
            get
            {
                var track = Track;
                int height = Math.Min(track.Height, Math.Max(MinThumbHeight, (int)(track.Height * Math.Min(1, m_LargeChange / Range))));
                decimal span = LastUserValue - m_Minimum;
                decimal at = span == 0 ? 0 : (Math.Min(m_Value, LastUserValue) - m_Minimum) / span;
                return new Rectangle(track.X, track.Y + (int)(at * (track.Height - height)), track.Width, height);
            }
        }

        private int MarkY(decimal value)
        {
            var track = Track;
            return track.Y + (int)((value - m_Minimum) / Range * track.Height);
        }

        private Rectangle MarkBounds(ScrollBarBookmark bookmark)
        {
            var range = bookmark as ValueRangeScrollBarBookmark;
            int top = MarkY(bookmark.Value) - 1;
            int bottom = MarkY(range == null ? bookmark.Value : range.EndValue) + 2;
            return new Rectangle(0, top, MarkStripWidth, Math.Max(3, bottom - top));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            using (var brush = new HatchBrush(HatchStyle.Percent50, SystemColors.ControlLightLight, SystemColors.Control))
            {
                g.FillRectangle(brush, Track);
            }
            var state = Enabled ? ButtonState.Normal : ButtonState.Inactive;
            ControlPaint.DrawScrollButton(g, BarLeft, 0, Width - BarLeft, ButtonHeight, ScrollButton.Up, state);
            ControlPaint.DrawScrollButton(g, BarLeft, Height - ButtonHeight, Width - BarLeft, ButtonHeight, ScrollButton.Down, state);
            if (Enabled && m_Maximum - m_Minimum >= m_LargeChange)
            {
                ControlPaint.DrawButton(g, Thumb, ButtonState.Normal);
            }
            if (m_Bookmarks != null)
            {
                foreach (var bookmark in m_Bookmarks)
                {
                    g.FillRectangle(bookmark is ValueRangeScrollBarBookmark ? SystemBrushes.Highlight : Brushes.OrangeRed, MarkBounds(bookmark));
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || e.X < BarLeft)
            {
                return;
            }
            var thumb = Thumb;
            if (thumb.Contains(e.Location))
            {
                m_DragOffset = e.Y - thumb.Y;
                return;
            }
            m_PressY = -1;
            if (e.Y < ButtonHeight)
            {
                m_RepeatStep = -SmallChange;
            }
            else if (e.Y >= Height - ButtonHeight)
            {
                m_RepeatStep = SmallChange;
            }
            else
            {
                m_RepeatStep = e.Y < thumb.Y ? -m_LargeChange : m_LargeChange;
                m_PressY = e.Y;
            }
            Step();
            m_RepeatTimer.Interval = Math.Max(1, InitialDelay);
            m_RepeatTimer.Start();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_DragOffset >= 0)
            {
                var track = Track;
                int room = track.Height - Thumb.Height;
                if (room > 0)
                {
                    decimal at = (decimal)Math.Max(0, Math.Min(room, e.Y - m_DragOffset - track.Y)) / room;
                    Value = Math.Round(m_Minimum + at * (LastUserValue - m_Minimum));
                }
                return;
            }
            ShowToolTip(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_RepeatTimer.Stop();
            m_DragOffset = -1;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_ToolTip.Hide(this);
            m_ShownToolTip = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollBy(-e.Delta / 120 * SystemInformation.MouseWheelScrollLines * SmallChange);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_RepeatTimer.Dispose();
                m_ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RepeatTimer_Tick(object sender, EventArgs e)
        {
            m_RepeatTimer.Interval = Math.Max(1, RepeatRate);
            Step();
        }

        /// <summary>
        /// One step of the held press. A track press stops once the thumb reaches the pointer.
        /// </summary>
        private void Step()
        {
            if (m_PressY >= 0)
            {
                var thumb = Thumb;
                if (m_RepeatStep < 0 ? thumb.Y <= m_PressY : thumb.Bottom >= m_PressY)
                {
                    return;
                }
            }
            ScrollBy(m_RepeatStep);
        }

        private void ScrollBy(decimal delta)
        {
            Value = Math.Max(m_Minimum, Math.Min(LastUserValue, m_Value + delta));
        }

        private void ShowToolTip(Point p)
        {
            var track = Track;
            var value = Math.Max(m_Minimum, Math.Min(m_Maximum, m_Minimum + Math.Floor((decimal)(p.Y - track.Y) / Math.Max(1, track.Height) * Range)));
            var marks = m_Bookmarks == null ? new List<ScrollBarBookmark>()
                : m_Bookmarks.Where(b => { var r = MarkBounds(b); return p.Y >= r.Top - 1 && p.Y <= r.Bottom; }).ToList();
            var args = new TooltipNeededEventArgs(value, marks);
            ToolTipNeeded?.Invoke(this, args);
            if (args.ToolTip != m_ShownToolTip)
            {
                m_ShownToolTip = args.ToolTip;
                if (string.IsNullOrEmpty(args.ToolTip))
                {
                    m_ToolTip.Hide(this);
                }
                else
                {
                    m_ToolTip.Show(args.ToolTip, this, p.X, p.Y + 20);
                }
            }
        }

        private void Bookmarks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                Watch(e.NewItems.Cast<ScrollBarBookmark>());
            }
            Invalidate();
        }

        private void Watch(IEnumerable<ScrollBarBookmark> bookmarks)
        {
            foreach (var bookmark in bookmarks)
            {
                bookmark.Changed -= Bookmark_Changed;
                bookmark.Changed += Bookmark_Changed;
            }
        }

        private void Bookmark_Changed(object sender, EventArgs e)
        {
            // A mark once shown here may have been removed since.
            if (m_Bookmarks != null && m_Bookmarks.Contains((ScrollBarBookmark)sender))
            {
                Invalidate();
            }
        }
    }
}
