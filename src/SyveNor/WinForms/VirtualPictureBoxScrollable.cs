using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SyveNor.WinForms
{
    /// <summary>
    /// A scrollable picture box over a virtual canvas of VirtualSize logical pixels, each drawn
    /// ZoomFactor by ZoomFactor screen pixels. The picture is asked for in square tiles of
    /// TileSize through OnImageTileRequested, on background tasks that are cancelled when the
    /// tiles change; the tiles that come back are kept and painted.
    /// It tracks a current location (a click or a key) and a hot location (under the mouse). A
    /// move passes through the Changing hook, which may rewrite its NewLocation (a click or key
    /// move first through OnVerifyAddress), and is announced through the Changed hook. Locations
    /// are in logical pixels; the OldLocation and NewLocation of a move are zoomed.
    /// </summary>
    public class VirtualPictureBoxScrollable : UserControl
    {
        private static readonly PointL NoLocation = new PointL(-1, -1);

        // The vertical bar counts logical rows, the horizontal one screen pixels.
        private readonly VScrollBar m_VScroll = new VScrollBar { Dock = DockStyle.Right, TabStop = false };
        private readonly HScrollBar m_HScroll = new HScrollBar { Dock = DockStyle.Bottom, TabStop = false };
        private readonly Dictionary<PointL, Image> m_Tiles = new Dictionary<PointL, Image>();
        private readonly HashSet<PointL> m_Pending = new HashSet<PointL>();
        private CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private Size m_TileSize = new Size(256, 256);
        private SizeL m_VirtualSize;
        private int m_ZoomFactor = 1;
        private PointL m_CurrentLocation;
        private PointL m_HotLocation = NoLocation;

        public VirtualPictureBoxScrollable()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            m_VScroll.ValueChanged += (s, e) => Invalidate();
            m_HScroll.ValueChanged += (s, e) => Invalidate();
            Controls.Add(m_VScroll);
            Controls.Add(m_HScroll);
        }

        /// <summary>Size of the tiles asked for, in logical pixels. Setting it drops the tiles.</summary>
        public Size TileSize
        {
            get { return m_TileSize; }
            set
            {
                m_TileSize = value;
                ClearTiles();
            }
        }

        /// <summary>Size of the canvas in logical pixels. Setting it drops the tiles.</summary>
        public SizeL VirtualSize
        {
            get { return m_VirtualSize; }
            set
            {
                m_VirtualSize = value;
                ClearTiles();
                UpdateScrollBars();
            }
        }

        /// <summary>Edge length of a logical pixel in screen pixels.</summary>
        public int ZoomFactor
        {
            get { return m_ZoomFactor; }
            set
            {
                m_ZoomFactor = value;
                UpdateScrollBars();
                ShowLocation(m_CurrentLocation);
            }
        }

        public PointL GlobalCurrentLocation
        {
            get { return m_CurrentLocation; }
            set { MoveCurrentLocation(value, false); }
        }

        public PointL GlobalHotLocation
        {
            get { return m_HotLocation; }
        }

        /// <summary>Forgets the hot location until the mouse moves again.</summary>
        public void ResetHotLocation()
        {
            m_HotLocation = NoLocation;
            Invalidate();
        }

        /// <summary>
        /// The picture as shown, without the location marks: the part of the canvas in view, at
        /// screen scale, with every tile of it drawn.
        /// </summary>
        public Image Image
        {
            get
            {
                var area = AreaSize;
                var width = Math.Min(area.Width, m_VirtualSize.Width * m_ZoomFactor - m_HScroll.Value);
                var height = Math.Min(area.Height, (m_VirtualSize.Height - m_VScroll.Value) * m_ZoomFactor);
                var bmp = new Bitmap((int)Math.Max(1, width), (int)Math.Max(1, height));
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(BackColor);
                    PaintTiles(g, null);
                }
                return bmp;
            }
        }

        #region Hooks

        /// <summary>
        /// Checks a click or key move; a move off the canvas is refused by keeping OldLocation.
        /// </summary>
        protected virtual void OnVerifyAddress(object sender, LocationChangingEventArgs e)
        {
            var p = e.GlobalLocation;
            if (p.X < 0 || p.Y < 0 || p.X >= m_VirtualSize.Width || p.Y >= m_VirtualSize.Height)
            {
                e.NewLocation = e.OldLocation;
            }
        }

        protected virtual void OnHotLocationChanging(object sender, LocationChangingEventArgs e)
        {
        }

        protected virtual void OnHotLocationChanged(object sender, EventArgs e)
        {
        }

        protected virtual void OnCurrentLocationChanging(object sender, LocationChangingEventArgs e)
        {
        }

        protected virtual void OnCurrentLocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draws the tile at e.TaskArgs.TilePosition into e.Image. It runs on a background task.
        /// </summary>
        protected virtual void OnImageTileRequested(object sender, ImageTileRequestArgs e)
        {
        }

        #endregion

        #region Locations

        private void MoveCurrentLocation(PointL location, bool verify)
        {
            var old = m_CurrentLocation * m_ZoomFactor;
            // "Go to the end" (X = long.MaxValue) has no zoomed form: the hook gives its place.
            var e = new LocationChangingEventArgs(location, old, location.X == long.MaxValue ? old : location * m_ZoomFactor);
            if (verify)
                OnVerifyAddress(this, e);
            OnCurrentLocationChanging(this, e);
            var newLocation = e.NewLocation / m_ZoomFactor;
            if (newLocation != m_CurrentLocation)
            {
                m_CurrentLocation = newLocation;
                ShowLocation(newLocation);
                Invalidate();
                OnCurrentLocationChanged(this, EventArgs.Empty);
            }
        }

        private void MoveHotLocation(PointL location)
        {
            var e = new LocationChangingEventArgs(location, m_HotLocation * m_ZoomFactor, location * m_ZoomFactor);
            OnHotLocationChanging(this, e);
            var newLocation = e.NewLocation / m_ZoomFactor;
            if (newLocation != m_HotLocation)
            {
                m_HotLocation = newLocation;
                Invalidate();
                OnHotLocationChanged(this, EventArgs.Empty);
            }
        }

        private PointL ToCanvas(Point p)
        {
            return new PointL((p.X + m_HScroll.Value) / m_ZoomFactor, m_VScroll.Value + p.Y / m_ZoomFactor);
        }

        private bool OnCanvas(PointL p, Point screen)
        {
            return screen.X < AreaSize.Width && screen.Y < AreaSize.Height && p.X < m_VirtualSize.Width && p.Y < m_VirtualSize.Height;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            var p = ToCanvas(e.Location);
            if (e.Button == MouseButtons.Left && OnCanvas(p, e.Location))
            {
                MoveCurrentLocation(p, true);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var p = ToCanvas(e.Location);
            if (OnCanvas(p, e.Location))
                MoveHotLocation(p);
            else
                ResetHotLocation();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ResetHotLocation();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Arrows move by a pixel, PgUp/PgDn by a screenful, Home/End to the row's ends,
        /// Ctrl+Home to the start and Ctrl+End to the end.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var p = m_CurrentLocation;
            long page = Math.Max(1, AreaSize.Height / m_ZoomFactor);
            switch (e.KeyCode)
            {
                case Keys.Left: p = new PointL(p.X - 1, p.Y); break;
                case Keys.Right: p = new PointL(p.X + 1, p.Y); break;
                case Keys.Up: p = new PointL(p.X, p.Y - 1); break;
                case Keys.Down: p = new PointL(p.X, p.Y + 1); break;
                case Keys.PageUp: p = new PointL(p.X, Math.Max(0, p.Y - page)); break;
                case Keys.PageDown: p = new PointL(p.X, Math.Min(m_VirtualSize.Height - 1, p.Y + page)); break;
                case Keys.Home: p = e.Control ? PointL.Empty : new PointL(0, p.Y); break;
                case Keys.End:
                    if (e.Control)
                    {
                        MoveCurrentLocation(new PointL(long.MaxValue, 0), false);
                        e.Handled = true;
                        return;
                    }
                    p = new PointL(m_VirtualSize.Width - 1, p.Y);
                    break;
                default:
                    return;
            }
            MoveCurrentLocation(p, true);
            e.Handled = true;
        }

        #endregion

        #region Scrolling

        /// <summary>The client area less the scroll bars.</summary>
        private Size AreaSize
        {
            get { return new Size(Math.Max(0, ClientSize.Width - m_VScroll.Width), Math.Max(0, ClientSize.Height - (m_HScroll.Visible ? m_HScroll.Height : 0))); }
        }

        private void UpdateScrollBars()
        {
            long canvasWidth = m_VirtualSize.Width * m_ZoomFactor;
            m_HScroll.Visible = canvasWidth > ClientSize.Width - m_VScroll.Width;
            var area = AreaSize;
            m_HScroll.Maximum = (int)Math.Max(0, canvasWidth - 1);
            m_HScroll.LargeChange = Math.Max(1, area.Width);
            m_VScroll.Maximum = (int)Math.Min(int.MaxValue, Math.Max(0, m_VirtualSize.Height - 1));
            m_VScroll.LargeChange = Math.Max(1, area.Height / m_ZoomFactor);
            ScrollTo(m_HScroll.Value, m_VScroll.Value);
            Invalidate();
        }

        /// <summary>Scrolls to a screen-pixel column and a logical row, as far as the bars reach.</summary>
        private void ScrollTo(long left, long top)
        {
            m_HScroll.Value = (int)Math.Max(0, Math.Min(left, m_HScroll.Maximum - m_HScroll.LargeChange + 1));
            m_VScroll.Value = (int)Math.Max(0, Math.Min(top, m_VScroll.Maximum - m_VScroll.LargeChange + 1));
        }

        /// <summary>Scrolls as little as needed to bring a location into view.</summary>
        private void ShowLocation(PointL p)
        {
            var area = AreaSize;
            long rows = Math.Max(1, area.Height / m_ZoomFactor);
            long left = m_HScroll.Value, top = m_VScroll.Value;
            if (p.Y < top)
                top = p.Y;
            else if (p.Y >= top + rows)
                top = p.Y - rows + 1;
            long x = p.X * m_ZoomFactor;
            if (x < left)
                left = x;
            else if (x + m_ZoomFactor > left + area.Width)
                left = x + m_ZoomFactor - area.Width;
            ScrollTo(left, top);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollTo(m_HScroll.Value, m_VScroll.Value - e.Delta / 120 * Math.Max(1, 48 / m_ZoomFactor));
        }

        #endregion

        #region Tiles and painting

        private void ClearTiles()
        {
            m_Cancel.Cancel();
            m_Cancel = new CancellationTokenSource();
            foreach (var tile in m_Tiles.Values)
            {
                if (tile != null)
                    tile.Dispose();
            }
            m_Tiles.Clear();
            m_Pending.Clear();
            Invalidate();
        }

        /// <summary>
        /// Asks for a tile on a background task; it is kept and painted when it comes back, unless
        /// the tiles were dropped meanwhile.
        /// </summary>
        private void RequestTile(PointL position, TaskScheduler scheduler)
        {
            if (!m_Pending.Add(position))
                return;
            var cancel = m_Cancel;
            var args = new ImageTileRequestArgs(position, new SizeL(m_TileSize.Width, m_TileSize.Height), cancel.Token);
            Task.Run(() => OnImageTileRequested(this, args)).ContinueWith(t =>
            {
                if (cancel != m_Cancel)
                    return;
                m_Pending.Remove(position);
                if (t.IsFaulted)
                {
                    Application.OnThreadException(t.Exception.InnerException);
                    return;
                }
                if (!m_Tiles.ContainsKey(position))
                    m_Tiles[position] = args.Image;
                Invalidate();
            }, scheduler);
        }

        /// <summary>Asks for a tile and waits for it.</summary>
        private Image RequestTile(PointL position)
        {
            var args = new ImageTileRequestArgs(position, new SizeL(m_TileSize.Width, m_TileSize.Height), m_Cancel.Token);
            OnImageTileRequested(this, args);
            m_Tiles[position] = args.Image;
            return args.Image;
        }

        /// <summary>
        /// Paints the tiles in view. Without a scheduler the missing ones are asked for and waited
        /// for; with one they are asked for in the background and painted when they arrive.
        /// </summary>
        private void PaintTiles(Graphics g, TaskScheduler scheduler)
        {
            var area = AreaSize;
            long left = m_HScroll.Value, top = m_VScroll.Value;
            long right = Math.Min(m_VirtualSize.Width, (left + area.Width) / m_ZoomFactor + 1);
            long bottom = Math.Min(m_VirtualSize.Height, top + area.Height / m_ZoomFactor + 1);
            var inView = new HashSet<PointL>();
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            for (long ty = top / m_TileSize.Height * m_TileSize.Height; ty < bottom; ty += m_TileSize.Height)
            {
                for (long tx = left / m_ZoomFactor / m_TileSize.Width * m_TileSize.Width; tx < right; tx += m_TileSize.Width)
                {
                    var position = new PointL(tx, ty);
                    inView.Add(position);
                    Image tile;
                    if (!m_Tiles.TryGetValue(position, out tile))
                    {
                        if (scheduler != null)
                        {
                            RequestTile(position, scheduler);
                            continue;
                        }
                        tile = RequestTile(position);
                    }
                    if (tile != null)
                        g.DrawImage(tile, new Rectangle((int)(tx * m_ZoomFactor - left), (int)((ty - top) * m_ZoomFactor), tile.Width * m_ZoomFactor, tile.Height * m_ZoomFactor));
                }
            }
            g.PixelOffsetMode = PixelOffsetMode.Default;
            // Tiles out of view are dropped once there are more than a few of them.
            if (m_Tiles.Count > inView.Count + 8)
            {
                foreach (var position in new List<PointL>(m_Tiles.Keys))
                {
                    if (!inView.Contains(position))
                    {
                        if (m_Tiles[position] != null)
                            m_Tiles[position].Dispose();
                        m_Tiles.Remove(position);
                    }
                }
            }
        }

        /// <summary>A black frame with an inner frame of the given colour around a logical pixel.</summary>
        private void DrawMark(Graphics g, PointL p, Pen pen)
        {
            if (p == NoLocation)
                return;
            var x = (int)(p.X * m_ZoomFactor - m_HScroll.Value);
            var y = (int)((p.Y - m_VScroll.Value) * m_ZoomFactor);
            if (y < -m_ZoomFactor || y > ClientSize.Height)
                return;
            g.DrawRectangle(Pens.Black, x - 2, y - 2, m_ZoomFactor + 3, m_ZoomFactor + 3);
            g.DrawRectangle(pen, x - 1, y - 1, m_ZoomFactor + 1, m_ZoomFactor + 1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintTiles(e.Graphics, TaskScheduler.FromCurrentSynchronizationContext());
            DrawMark(e.Graphics, m_HotLocation, Pens.Silver);
            DrawMark(e.Graphics, m_CurrentLocation, Pens.White);
        }

        #endregion
    }

    /// <summary>
    /// A move of the current or the hot location, which a hook may rewrite by setting
    /// NewLocation. GlobalLocation is the location asked for, in logical pixels; OldLocation and
    /// NewLocation are zoomed.
    /// </summary>
    public class LocationChangingEventArgs : EventArgs
    {
        public LocationChangingEventArgs(PointL globalLocation, PointL oldLocation, PointL newLocation)
        {
            GlobalLocation = globalLocation;
            OldLocation = oldLocation;
            NewLocation = newLocation;
        }

        public PointL GlobalLocation { get; private set; }

        public PointL OldLocation { get; private set; }

        public PointL NewLocation { get; set; }
    }

    /// <summary>
    /// A location reached: the address of its bytes, how many bytes a pixel holds, their average
    /// value, its colour, and the pixel.
    /// </summary>
    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(long address, int bytesPerPixel, int value, Color color, PointL location)
        {
            Address = address;
            BytesPerPixel = bytesPerPixel;
            Value = value;
            Color = color;
            Location = location;
        }

        public long Address { get; private set; }

        public int BytesPerPixel { get; private set; }

        public int Value { get; private set; }

        public Color Color { get; private set; }

        public PointL Location { get; private set; }
    }

    /// <summary>
    /// One tile asked for: the handler draws it into Image.
    /// </summary>
    public class ImageTileRequestArgs : EventArgs
    {
        public ImageTileRequestArgs(PointL tilePosition, SizeL tileSize, CancellationToken cancellation)
        {
            TaskArgs = new ImageTileTaskArgs(tilePosition, tileSize, cancellation);
        }

        public ImageTileTaskArgs TaskArgs { get; private set; }

        public Image Image { get; set; }
    }

    /// <summary>
    /// The tile's place and size in logical pixels, and whether it is no longer wanted.
    /// </summary>
    public class ImageTileTaskArgs
    {
        private readonly CancellationToken m_Cancellation;

        public ImageTileTaskArgs(PointL tilePosition, SizeL tileSize, CancellationToken cancellation)
        {
            TilePosition = tilePosition;
            TileSize = tileSize;
            m_Cancellation = cancellation;
        }

        public PointL TilePosition { get; private set; }

        public SizeL TileSize { get; private set; }

        public bool IsCancellationRequested
        {
            get { return m_Cancellation.IsCancellationRequested; }
        }
    }
}
