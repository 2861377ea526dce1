/*
 * Shows the bytes of a file or stream as a scrollable picture, with one pixel per group of
 * BytesPerPixel bytes, colored through ColorMap. Pixels are laid out in rows of PixelsPerLine
 * pixels, or along a Hilbert curve inside square tiles. The base control asks for tiles through
 * OnImageTileRequested, which reads bytes with ReadAt, averages each group into one value and
 * draws it with Hilbert. XYtoAddress and AddressToXY convert between pixel locations and byte
 * addresses for both layouts. Changes to the stream, width, density, mode or color map reassign
 * PixelsPerLine, whose setter rebuilds TileSize and VirtualSize. The location hooks keep the
 * current and hot locations inside the stream and report the byte value under them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace SyveNor.WinForms{
    public class FileViewer: VirtualPictureBoxScrollable
    {
        /// <summary>
        /// The two location events carry a LocationChangedEventArgs with the address, the density,
        /// the averaged byte value, its color and the location. The other events carry empty
        /// arguments and are raised from the context menu handlers after the matching property has
        /// been set.
        /// </summary>
        public event EventHandler<LocationChangedEventArgs>  CurrentLocationChanged;
        public event EventHandler<LocationChangedEventArgs> HotLocationChanged;
        public event EventHandler<EventArgs> ZoomChanged;
        public event EventHandler<EventArgs> ImageWidthChanged;
        public event EventHandler<EventArgs> DensityChanged;
        public event EventHandler<EventArgs> VisualizerModeChanged;
        public event EventHandler<EventArgs> ColorMapChanged;
        public event EventHandler<EventArgs> PropertyGridVisiblityChanged;

        /// <summary>
        /// Non-null only when the stream was opened by the FileName setter, which is also what
        /// Dispose checks before closing the stream.
        /// </summary>
        private string m_FileName;
        /// <summary>
        /// Shared by tile reads, which may run on several threads; ReadAt locks on this object for
        /// plain streams.
        /// </summary>
        private Stream m_FileStream;
        /// <summary>
        /// Names shown in the color map menu; the constructor fills it from the settings' color map
        /// list.
        /// </summary>
        private string[] m_ColorMaps;
        /// <summary>
        /// Lookup table indexed by an averaged byte value, so it needs an entry for every value
        /// from 0 up to 255.
        /// </summary>
        private Color[] m_ColorMap;
        private BytesPerPixel m_BytesPerPixel = BytesPerPixel.Bytes_1;

        private PixelsPerLineEnum m_PixelsPerLine = PixelsPerLineEnum.Pixels_512;
        private HexViewer.VisualizerDisplayMode m_VisualizerMode;

        /// <summary>
        /// ColorMap is set before InitializeComponent, so its setter's call to the PixelsPerLine
        /// setter already runs with no stream and gives a square virtual size.
        /// </summary>
        public FileViewer()
        {
            ColorMap = HexViewer.Settings.Instance.ActiveVisualizerColorMap().Colors;
            InitializeComponent();
            PropertyGridVisible = true;
            PixelsPerLine = PixelsPerLineEnum.Pixels_512;
            BytesPerPixel = BytesPerPixel.Bytes_1;
            // Each menu gets a radio group built from an enum, with its handler attached, and then
            // an initial choice; the same three steps repeat for width, density and mode.
            var rgi_z = zoomToolStripMenuItem.InjectEnumRadioGroup<ZoomFactorEnum>(ToolStripInjectPosition.BeforeLast, ZoomValueChaged);
            // Keeps the dropdown open after a click, so several values can be tried in a row.
            zoomToolStripMenuItem.DropDown.Closing += radioDropDown_Closing;
            rgi_z.SetValue(ZoomFactorEnum.z2);

            var rgi_w = widthToolStripMenuItem.InjectEnumRadioGroup<PixelsPerLineEnum>(ToolStripInjectPosition.BeforeLast, WidthValueChaged);
            widthToolStripMenuItem.DropDown.Closing += radioDropDown_Closing;
            rgi_w.SetValue(PixelsPerLineEnum.Pixels_256);

            var rgi_p = densityToolStripMenuItem.InjectEnumRadioGroup<BytesPerPixel>(ToolStripInjectPosition.BeforeLast, DensityValueChaged);
            densityToolStripMenuItem.DropDown.Closing += radioDropDown_Closing;
            rgi_p.SetValue(BytesPerPixel.Bytes_1);

            var rgi_m = modeToolStripMenuItem.InjectEnumRadioGroup<HexViewer.VisualizerDisplayMode>(ToolStripInjectPosition.BeforeLast, VisualizerModeValueChaged);
            modeToolStripMenuItem.DropDown.Closing += radioDropDown_Closing;
            rgi_m.SetValue(HexViewer.VisualizerDisplayMode.Linear);

            // arrayOfNames and m_ColorMaps refer to the same array, so filling one fills the field
            // as well.
            string[] arrayOfNames = m_ColorMaps = new string[HexViewer.Settings.Instance.VisualizerColorMaps.Count];
            int itemCount = 0;
            foreach(var cm in  HexViewer.Settings.Instance.VisualizerColorMaps)
            {
                arrayOfNames[itemCount++] = cm.Name;
            }
            // The active color map's name is passed so the group can mark it, and SetValue selects
            // it again.
            var rgi_cm = colorMapToolStripMenuItem.InjectStringArrayRadioGroup(arrayOfNames,  HexViewer.Settings.Instance.ActiveVisualizerColorMap().Name, ToolStripInjectPosition.BeforeLast, ColorMapValueChaged);
            colorMapToolStripMenuItem.DropDown.Closing += radioDropDown_Closing;
            rgi_cm.SetValue(HexViewer.Settings.Instance.ActiveVisualizerColorMap().Name);
        }

        public bool PropertyGridVisible
        {
            get;
            set;
        }

        public string[] ColorMaps 
        {
            get
            {
                return m_ColorMaps;
            }
            set
            {
                // The menu is cleared before it is rebuilt, so old names do not stay next to the
                // new ones. A null return from the injection skips the selection step.
                m_ColorMaps = value;
                colorMapToolStripMenuItem.DropDownItems.Clear();
                var rgi_cm = colorMapToolStripMenuItem.InjectStringArrayRadioGroup(value, HexViewer.Settings.Instance.ActiveVisualizerColorMap().Name, ToolStripInjectPosition.BeforeLast, ColorMapValueChaged);
                if (rgi_cm != null) rgi_cm.SetValue(HexViewer.Settings.Instance.ActiveVisualizerColorMap().Name);
            }
        }

        /// <summary>
        /// The radio handlers act only for an item that is checked; a call for an unchecked item is
        /// ignored, so a setting changes once per choice.
        /// </summary>
        private void ZoomValueChaged(object sender, EventArgs e)
        {
            var rb = (ToolStripEnhancedMenuItem)sender;
            if (rb.Checked)
            { 
                var zoomFactor = (ZoomFactorEnum)rb.AssociatedEnumValue;
                // The enum value itself is the zoom factor, so z2 is applied through its integer
                // value.
                ZoomFactor = (int)zoomFactor;
                if (ZoomChanged != null)
                    ZoomChanged(this, EventArgs.Empty);
            }
        }

        private void WidthValueChaged(object sender, EventArgs e)
        {
            var rb = (ToolStripEnhancedMenuItem)sender;
            if (rb.Checked)
            {
                var width = (PixelsPerLineEnum)rb.AssociatedEnumValue;
                PixelsPerLine = width;
                if (ImageWidthChanged != null)
                    ImageWidthChanged(this, EventArgs.Empty);
            }
        }

        private void DensityValueChaged(object sender, EventArgs e)
        {
            var rb = (ToolStripEnhancedMenuItem)sender;
            if (rb.Checked)
            {
                var density = (BytesPerPixel)rb.AssociatedEnumValue;
                BytesPerPixel = density;
                if (DensityChanged != null)
                    DensityChanged(this, EventArgs.Empty);
            }
        }

        private void VisualizerModeValueChaged(object sender, EventArgs e)
        {
            var rb = (ToolStripEnhancedMenuItem)sender;
            if (rb.Checked)
            {
                var mode = (HexViewer.VisualizerDisplayMode)rb.AssociatedEnumValue;
                VisualizerMode = mode;
                if (VisualizerModeChanged != null)
                    VisualizerModeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only the name is stored and the event raised; the colors in ColorMap stay as they are
        /// until a listener assigns a new table.
        /// </summary>
        private void ColorMapValueChaged(object sender, EventArgs e)
        {
            var rb = (ToolStripEnhancedMenuItem)sender;
            if (rb.Checked)
            {
                ColorMapName = rb.Text;
                if (ColorMapChanged != null)
                    ColorMapChanged(this, EventArgs.Empty);
            }
        }

        void radioDropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Closing for any other reason, such as a click outside the menu or Escape, is
            // allowed.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = true; // element is clicked, the menu should not be closed
            }
        }


        /// <summary>
        /// FileName opens the file first, and the stream it opened is then read back through the
        /// FileStream property and passed on, so both constructors end in CommonCtorCode.
        /// </summary>
        public FileViewer(String fileName, PixelsPerLineEnum pixelsPerLine, BytesPerPixel bytesPerPixel, System.Drawing.Color[] colorMap, int zoomFactor) : this()
        {
            this.FileName = fileName;
            this.CommonCtorCode(FileStream, pixelsPerLine, bytesPerPixel, colorMap, zoomFactor);
        }

        public FileViewer(System.IO.FileStream fileStream, PixelsPerLineEnum pixelsPerLine, BytesPerPixel bytesPerPixel, System.Drawing.Color[] colorMap, int zoomFactor) : this()
        {
            this.CommonCtorCode(fileStream, pixelsPerLine, bytesPerPixel, colorMap, zoomFactor);
        }

        /// <summary>
        /// The order matters: the stream is set before the width and density, so the virtual size
        /// is worked out against the real length. The zoom is applied last.
        /// </summary>
        private void CommonCtorCode(System.IO.Stream fileStream, PixelsPerLineEnum pixelsPerLine, BytesPerPixel bytesPerPixel, System.Drawing.Color[] colorMap, int zoomFactor)
        {
            this.FileStream = fileStream;
            this.PixelsPerLine = pixelsPerLine;
            this.BytesPerPixel = bytesPerPixel;
            this.ColorMap = colorMap;
            this.ZoomFactor = zoomFactor;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public  System.Drawing.Color[] ColorMap 
        { 
            get
            {
                return m_ColorMap;
            }
            set
            {
                m_ColorMap = value;
                // The hot location is reset and the PixelsPerLine setter is run again with its own
                // value; that rebuilds TileSize and VirtualSize, which is the idiom this class
                // uses after any change that alters the image.
                ResetHotLocation();
                this.PixelsPerLine = this.PixelsPerLine;
            }
        }

        public System.IO.Stream FileStream
        { 
            get
            {
                return m_FileStream;
            }
            set
            {
                // The stream is stored as given, with no ownership taken; only a stream opened by
                // FileName is closed in Dispose.
                m_FileStream = value;
                PixelsPerLine = PixelsPerLine;
            }
        }


        public string FileName
        { 
            get
            {
                return m_FileName;
            }
            set
            {
                // A null name is ignored and leaves the current file and stream in place.
                if (value != null)
                {
                    try
                    {
                        // A stream opened here for an earlier name is closed before the new one.
                        if (m_FileName != null && m_FileStream != null) m_FileStream.Dispose();
                        m_FileName = value;
                        // The file is opened read-only but shared for reading and writing, so
                        // another process can keep writing to it while it is shown.
                        FileStream = new System.IO.FileStream(value, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        PixelsPerLine = PixelsPerLine;
                    }
                    catch (Exception e)
                    {
                        // On failure both fields are cleared before the exception is rethrown, so
                        // the control is left with no file rather than a half-set one.
                        m_FileName = null;
                        m_FileStream = null;
                        throw e;
                    }
                }
            }
        }

        [DefaultValue(PixelsPerLineEnum.Pixels_512)]
        public PixelsPerLineEnum PixelsPerLine 
        {
            get
            {
                return m_PixelsPerLine;
            }
            set
            {
                // Square tiles with a side of one line width: a width of 256 gives 256 by 256
                // tiles, which is also the block size the Hilbert layout works in.
                m_PixelsPerLine = value;
                var width = (int)value;
                TileSize = new Size(width, width);
                AdjustVirtualSize();
            }
        }

        /// <summary>
        /// Sets the virtual image to the stream's width and line count. Linear mode uses the exact
        /// line count. Hilbert mode rounds the line count up to whole tiles.
        /// </summary>
        void AdjustVirtualSize()
        {
            var width = (int)PixelsPerLine;
            if (FileStream!=null)
            {
                // An empty stream gets a virtual height of zero rather than one line.
                if (FileStream.Length == 0) {
                    
                    VirtualSize = new System.Drawing.SizeL(width, 0);
                    return;
                }

                // Rounds up to whole lines. For 1000 bytes at 256 pixels a line and 1 byte a
                // pixel, (999 / 256 / 1) + 1 gives 4 lines.
                var lines = ((FileStream.Length - 1) / width / (int)BytesPerPixel) + 1;
            
                if (VisualizerMode== HexViewer.VisualizerDisplayMode.Linear)
                {
                    VirtualSize = new System.Drawing.SizeL(width, lines);
                }
                else
                {
                    // Rounds the lines up to a multiple of the tile height. With 4 lines and
                    // 256-pixel tiles, ((4 - 1) / 256) * 256 + 256 gives 256.
                    VirtualSize = new System.Drawing.SizeL(width, ((lines - 1) / TileSize.Height) * TileSize.Height + TileSize.Height);
                }
            }
            else
            {
                // With no stream the virtual image is one empty square tile.
                VirtualSize = new System.Drawing.SizeL(width, width);
            }
        }

        [DefaultValue(BytesPerPixel.Bytes_1)]
        public BytesPerPixel BytesPerPixel 
        { 
            get
            {
                return m_BytesPerPixel;
            }
            set
            {
                // The ratio is the old density divided by the new one, in decimal. Going from 4 to
                // 2 bytes per pixel scales the location by 2, and from 1 to 2 by 0.5, so it keeps
                // pointing near the same bytes.
                decimal ratio=0;
                // A density whose integer value is zero leaves the ratio at 0, which moves the
                // current location to the origin.
                if ((int)value != 0)
                    ratio = (decimal)(int)m_BytesPerPixel/(int)value;

                m_BytesPerPixel = value;
                // The location is scaled before the tiles are rebuilt, so the view keeps pointing
                // near the same bytes.
                GlobalCurrentLocation = GlobalCurrentLocation * ratio;
                ResetHotLocation();
                PixelsPerLine = PixelsPerLine;
                AdjustVirtualSize();
            }
        }

        [DefaultValue(HexViewer.VisualizerDisplayMode.Hilbert)]
        public HexViewer.VisualizerDisplayMode VisualizerMode 
        { 
            get
            {
                return m_VisualizerMode;
            }
            set
            {
                // The current byte address is taken under the old mode and mapped back under the
                // new one, so the same byte stays selected when the layout changes.
                var address = XYtoAddress(GlobalCurrentLocation);
                m_VisualizerMode = value;
                GlobalCurrentLocation = AddressToXY(address);
                ResetHotLocation();
                PixelsPerLine = PixelsPerLine;
            }
        }

        /// <summary>
        /// A location whose address lies at or past the end of the stream is refused by putting the
        /// old location back before the base class checks it.
        /// </summary>
        protected override void OnVerifyAddress(object sender, LocationChangingEventArgs e)
        {
            var address = XYtoAddress(e.GlobalLocation);
            if (address >= FileStream.Length)
            {
                e.NewLocation = e.OldLocation;
            }
            base.OnVerifyAddress(sender, e);
        }

        protected override void OnHotLocationChanging(object sender, LocationChangingEventArgs e)
        {
            if (m_FileStream != null)
            {
               var address = XYtoAddress(e.GlobalLocation);
                if (address>= m_FileStream.Length)
                {
                    // A hot location past the end is moved to the pixel of the last byte, scaled
                    // by ZoomFactor.
                    e.NewLocation = AddressToXY(m_FileStream.Length - 1) * ZoomFactor;
                }
            }
            base.OnHotLocationChanging(sender, e);
        }
        protected override void OnHotLocationChanged(object sender, EventArgs e)
        {
            base.OnHotLocationChanged(sender, e);
            // Nothing is reported when no one listens or no stream is set.
            if (HotLocationChanged != null && FileStream != null)
            {
                var address = XYtoAddress(GlobalHotLocation);
                if (address >= m_FileStream.Length)
                {
                    // An address past the end is pulled back by one pixel's worth of bytes, so the
                    // read covers the last group.
                    address = m_FileStream.Length - (int)BytesPerPixel;
                }
                var bytes = new byte[(int)BytesPerPixel];
                var byteCount = ReadAt(bytes, address, (int)BytesPerPixel);
                // The byte values are summed and divided by the count actually read. Bytes 10, 20,
                // 30 and 40 give 100 / 4 = 25. With a short read, the unread places stay zero and
                // add nothing, and with zero bytes read the value stays 0.
                int avarage =0;
                foreach (var b in bytes)
                {
                    avarage += b;
                }
                if (byteCount != 0)
                {
                    avarage /= byteCount;
                }
                // The average of byte values is at most 255, so it indexes ColorMap directly.
                var scaledColor = ColorMap[avarage];
                var args = new LocationChangedEventArgs(address, (int)BytesPerPixel, avarage, scaledColor, GlobalHotLocation);
                HotLocationChanged(this, args);
            }
        }

        protected override void OnCurrentLocationChanging(object sender, LocationChangingEventArgs e)
        {
            if (m_FileStream != null)
            {
                // An X of long.MaxValue is taken as a request for the end of the stream, and it
                // goes to the last byte's pixel.
                if (e.GlobalLocation.X == long.MaxValue)
                {
                    e.NewLocation = AddressToXY(m_FileStream.Length - 1) * ZoomFactor;
                }
                else
                {
                    var address = XYtoAddress(e.GlobalLocation);
                    if (address >= m_FileStream.Length)
                    {
                        e.NewLocation = AddressToXY(m_FileStream.Length - 1) * ZoomFactor;
                    }
                }
            }
            base.OnCurrentLocationChanging(sender, e);
        }
        /// <summary>
        /// Reports the current location the same way OnHotLocationChanged reports the hot one: the
        /// address is clamped to the last group, then the group's bytes are averaged and looked up
        /// in ColorMap.
        /// </summary>
        protected override void OnCurrentLocationChanged(object sender, EventArgs e)
        {
            base.OnCurrentLocationChanged(sender, e);
            if (CurrentLocationChanged != null && FileStream != null)
            {
                var address = XYtoAddress(GlobalCurrentLocation);

                if (address >= m_FileStream.Length)
                {
                    address = m_FileStream.Length - (int)BytesPerPixel;
                }


                var bytes = new byte[(int)BytesPerPixel];
                var byteCount = ReadAt(bytes, address, (int)BytesPerPixel);
                int avarage = 0;
                foreach (var b in bytes)
                {
                    avarage += b;
                }
                if (byteCount != 0)
                {
                    avarage /= byteCount;
                }
                var scaledColor = ColorMap[avarage];
                var args = new LocationChangedEventArgs(address, (int)BytesPerPixel, avarage, scaledColor, GlobalCurrentLocation);
                CurrentLocationChanged(this, args);
            }
        }

        /// <summary>
        /// Reads at an absolute address: a VeryGenericStream by its own offset read, any other
        /// stream (the file stream of FileName or of the constructor) by seeking first. Tiles are
        /// read on several threads, so the seek and the read are done under one lock.
        /// </summary>
        private int ReadAt(byte[] buffer, long address, int count)
        {
            var stream = m_FileStream as VeryGenericStream;
            if (stream != null)
                return stream.Read(buffer, address, count);
            lock (m_FileStream)
            {
                m_FileStream.Position = address;
                return m_FileStream.Read(buffer, 0, count);
            }
        }

        /// <summary>
        /// Linear mode multiplies the row by the line width and adds the column. At density 2 and
        /// width 256, location (10, 3) gives 2 * (10 + 768) = 1556. Hilbert mode splits Y into a
        /// tile row and a row within that tile; only the latter and X go through the curve.
        /// </summary>
        private long XYtoAddress(System.Drawing.PointL location)
        {
            long address = 0;
            switch (VisualizerMode)
            {
                case HexViewer.VisualizerDisplayMode.Linear:
                    address = (int)BytesPerPixel * (location.X + location.Y * (int)PixelsPerLine);
                    break;
                case HexViewer.VisualizerDisplayMode.Hilbert:
                    // With 256 by 256 tiles at density 1, Y = 300 gives tile row 1, an offset of
                    // 65536 bytes, and row 44 inside the tile for the curve.
                    var blockY = location.Y / TileSize.Height;
                    var offsetBlock = blockY * TileSize.Height * TileSize.Width * (int)BytesPerPixel;
                    var offsetWithinBlock = location.Y - blockY * TileSize.Height;
                    address = offsetBlock + (long)(int)BytesPerPixel * Hilbert.xy2d(TileSize.Width, (int)location.X, (int)offsetWithinBlock, TileSize.Width * TileSize.Height);
                    break;
            }
            return (address);
        }

        /// <summary>
        /// The inverse of XYtoAddress for both layouts. Any other mode gives an empty point.
        /// </summary>
        private System.Drawing.PointL AddressToXY(Int64 address)
        {
            var inputAddress = address;
            address = address/ (int)BytesPerPixel;
            switch (VisualizerMode)
            {
                case HexViewer.VisualizerDisplayMode.Linear:
                    address = address* (int)BytesPerPixel;
                    // At density 2 and width 256, address 1556 gives 1556 mod 512 = 20 for x and
                    // 1556 / 256 = 6 for y before zoom. The point is then divided by the density
                    // and by the zoom it was multiplied with.
                    var x = (inputAddress % ((int)PixelsPerLine * (int)BytesPerPixel)) * ZoomFactor;
                    var y = (inputAddress / (int)PixelsPerLine) * ZoomFactor;
                    return (new System.Drawing.PointL(x, y) / (int)BytesPerPixel / ZoomFactor);
                case HexViewer.VisualizerDisplayMode.Hilbert:
                    address = address * (int)BytesPerPixel;
                    address = inputAddress;
                    long offsetX = 0;
                    // tileStride is the number of bytes one tile holds. The address is rounded
                    // down to its tile's first byte, and that tile's top row becomes the Y offset.
                    // At density 1 with 256-pixel tiles, address 70000 starts at 65536, row 256,
                    // with 4464 steps left for the curve.
                    var tileStride = TileSize.Width * TileSize.Height* (int)BytesPerPixel;
                    var tileStart = (address / tileStride) * tileStride;
                    var offset = tileStart / TileSize.Width / (int)BytesPerPixel;
                    var resX = 0;
                    var resY = 0;
                    Hilbert.d2xy(TileSize.Width, (int)(address - tileStart) / (int)BytesPerPixel, ref resX, ref resY);
                    return (new System.Drawing.PointL(offsetX + resX, offset + resY));
                default:
                    return System.Drawing.PointL.Empty;
            }
        }


        /// <summary>
        /// Runs for each tile the base control needs. The three cancellation checks stop the work
        /// before the read, before the drawing and before the result is handed over.
        /// </summary>
        protected override void OnImageTileRequested(object sender, ImageTileRequestArgs e)
        {
            if (m_FileStream == null) { return; }

            // The tile's first byte is its top-left pixel in linear order, multiplied by the
            // density.
            var startAddress = (int)BytesPerPixel * (e.TaskArgs.TilePosition.Y * (int)PixelsPerLine + e.TaskArgs.TilePosition.X);

            if (e.TaskArgs.IsCancellationRequested) { return; }

            long realWidth = e.TaskArgs.TileSize.Width;
            long realHeight = e.TaskArgs.TileSize.Height;
            

            // A tile that runs past the virtual image is cut down. With a virtual size of 256 by
            // 4, a 256 by 256 tile at the origin overruns by 252 rows and keeps 4.
            var overSize = e.TaskArgs.TilePosition + e.TaskArgs.TileSize - VirtualSize;
            if (overSize.X > 0)
            {
                realWidth = ((int)e.TaskArgs.TileSize.Width - overSize.X);
            }
            if (overSize.Y>0)
            {
                realHeight = ((int)e.TaskArgs.TileSize.Height - overSize.Y);
            }

            if (realWidth>0 && realHeight>0)
            {


            
                if (e.TaskArgs.IsCancellationRequested) { return; }
                // Reads no more than the bytes left after startAddress. Past the end this
                // difference is negative, and then no read is made and the image is set to null.
                var numBytes = (int)Math.Min(
                    (int)BytesPerPixel * realWidth * realWidth,
                    m_FileStream.Length - startAddress
                    );


                byte[] initialByteArray=null;
                
                var readBytes = 0;
                if (numBytes >= 0)
                {
                    initialByteArray = new byte[numBytes];
                    readBytes = ReadAt(initialByteArray, startAddress, numBytes);
                }
                else
                {
                    e.Image = null;
                }

                byte[] byteArray;
                if (BytesPerPixel != BytesPerPixel.Bytes_1)
                {
                    // Groups of BytesPerPixel bytes are averaged into one byte each. With density
                    // 4 and 10 bytes read, the array holds (10 + 3) / 4 = 3 values. Groups end at
                    // i = 3 and i = 7, and the last 2 bytes are averaged on their own into the
                    // final value.
                    byteArray = new byte[(readBytes + (int)BytesPerPixel - 1) / (int)BytesPerPixel];
                    int sum = 0;
                    int bytesInGroup = 0;
                    for (int i = 0; i < readBytes; i++)
                    {
                        sum += initialByteArray[i];
                        bytesInGroup++;
                        if (((i + 1) % (int)BytesPerPixel) == 0)
                        {
                            var index = i / (int)BytesPerPixel;
                            byteArray[index] = (byte)(sum / (int)BytesPerPixel);
                            sum = 0;
                            bytesInGroup = 0;
                        }
                    }
                    if (bytesInGroup != 0)
                    {
                        byteArray[byteArray.Length - 1] =(byte)(sum/bytesInGroup);
                    }
                }
                else
                {
                    byteArray = initialByteArray;
                }



                // The drawing uses the clipped width, so the last tile column of the image is no
                // wider than the virtual image.
                Bitmap res = null;
                var hilbert = new Hilbert();
                switch (VisualizerMode)
                {
                    case HexViewer.VisualizerDisplayMode.Hilbert:
                        res = (Bitmap)hilbert.DrawHilbert((int)realWidth, byteArray, ColorMap);
                        break;
                    case HexViewer.VisualizerDisplayMode.Linear:
                        res = (Bitmap)hilbert.DrawLinear((int)realWidth, byteArray, ColorMap);
                        break;
                }

                if (e.TaskArgs.IsCancellationRequested) { return; }

                e.Image = res;
            }
        }

        /// <summary>
        /// The filter index picks the format in the order of the filter list; Bmp is kept for any
        /// other index. Errors from the dialog or from saving are shown to the user rather than
        /// thrown.
        /// </summary>
        private void saveImageAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.CheckPathExists = true;
                saveFileDialog1.Filter =
                    "Bitmap (*.bmp)|*.bmp|GIF file (*.gif)|*.gif|JPEG file (*.jpg)|*.jpg|PNG file (*.png)|*.png";
                saveFileDialog1.Title = "Select name and format of the file to save";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    var outputFileName = saveFileDialog1.FileName;
                    var format = ImageFormat.Bmp;
                    switch (saveFileDialog1.FilterIndex)
                    {
                        case 1:
                            format = ImageFormat.Bmp;
                            break;
                        case 2:
                            format = ImageFormat.Gif;
                            break;
                        case 3:
                            format = ImageFormat.Jpeg;
                            break;
                        case 4:
                            format = ImageFormat.Png;
                            break;
                    }

                    // Saves the image held by the base control as it stands, not a new rendering
                    // of the file.
                    base.Image.Save(outputFileName, format);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot save image: " + ex.Message, "Cannot save the file.", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        private void copyImageToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // As with saving, any error is shown in a message box.
                Clipboard.SetImage(base.Image);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot copy to clipboard: " + ex.Message, "Cannot copy to clipboard.",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Brings the radio checks in line with the current properties before the menu opens, since
        /// those properties can also be set from code.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            foreach (var tm in zoomToolStripMenuItem.DropDownItems)
            {
                if (tm is ToolStripEnhancedMenuItem)
                {
                    var tsmi = (ToolStripEnhancedMenuItem)tm;
                    tsmi.Checked = (int)(ZoomFactorEnum)tsmi.AssociatedEnumValue == ZoomFactor;
                }
            }

            foreach (var tm in widthToolStripMenuItem.DropDownItems)
            {
                if (tm is ToolStripEnhancedMenuItem)
                {
                    var tsmi = (ToolStripEnhancedMenuItem)tm;
                    tsmi.Checked = (PixelsPerLineEnum)tsmi.AssociatedEnumValue == PixelsPerLine;
                }
            }

            foreach (var tm in modeToolStripMenuItem.DropDownItems)
            {
                if (tm is ToolStripEnhancedMenuItem)
                {
                    var tsmi = (ToolStripEnhancedMenuItem)tm;
                    tsmi.Checked = (HexViewer.VisualizerDisplayMode)tsmi.AssociatedEnumValue == VisualizerMode;
                }
            }

            foreach (var tm in densityToolStripMenuItem.DropDownItems)
            {
                if (tm is ToolStripEnhancedMenuItem)
                {
                    var tsmi = (ToolStripEnhancedMenuItem)tm;
                    tsmi.Checked = (BytesPerPixel)tsmi.AssociatedEnumValue == BytesPerPixel;
                }
            }

            if (ColorMaps != null)
            {
                foreach (var tm in colorMapToolStripMenuItem.DropDownItems)
                {
                    if (tm is ToolStripEnhancedMenuItem)
                    {
                        var tsmi = (ToolStripEnhancedMenuItem) tm;
                        // Color maps are checked against the active color map in the settings, not
                        // against ColorMapName.
                        tsmi.Checked = tsmi.Text ==
                                         HexViewer.Settings.Instance.ActiveVisualizerColorMap().Name;
                    }
                }
            }

        }

        /// <summary>
        /// Holds the name last chosen in the color map menu; nothing in this class reads it.
        /// </summary>
        public string ColorMapName 
        { get; set; }
        private void goToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowGoToDialog();
             
        }

        public void ShowGoToDialog()
        {
        }

        private void GoToRequested(SyveNor.GoToEventArgs gtea)
        {
            // The address is turned into a location under the current mode and density.
            GlobalCurrentLocation = AddressToXY(gtea.Address);
        }
        /// <summary>
        /// Reads and writes the current location as a byte address. The setter assigns only when
        /// the mapped location differs from the current one.
        /// </summary>
        public long CurrentAddress
        {
            get
            {
                return XYtoAddress(GlobalCurrentLocation);
            }
            set
            {
                var newLocation = AddressToXY(value);
                if (GlobalCurrentLocation!=newLocation)
                {
                    GlobalCurrentLocation = newLocation;
                }
            }
        }

        /// <summary>
        /// The menu item keeps its own check state, and PropertyGridVisible copies it before the
        /// event is raised, so listeners read the new value.
        /// </summary>
        private void showPropertyGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showPropertyGridToolStripMenuItem.Checked = !showPropertyGridToolStripMenuItem.Checked;
            PropertyGridVisible = showPropertyGridToolStripMenuItem.Checked;
            if (PropertyGridVisiblityChanged != null)
                PropertyGridVisiblityChanged(this, EventArgs.Empty);
        }

     

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // The stream is disposed only when it was opened here through FileName; a stream
            // passed to the constructor stays open for its owner.
            if( disposing )
            {
                if (FileName != null && FileStream != null)
                {
                    FileStream.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for designer-made components, disposed together with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The menu set as this control's ContextMenuStrip. Its Opening handler refreshes the radio
        /// checks, and the Go To item and the separator before the property grid item start hidden.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem widthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem densityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem colorMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator saveImageSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveImageAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyImageToClipboardToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripSeparator goToSeparator;
        private System.Windows.Forms.ToolStripMenuItem goToToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator showPropertyGridSeparator;
        private System.Windows.Forms.ToolStripMenuItem showPropertyGridToolStripMenuItem;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.widthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.densityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveImageSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveImageAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyImageToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goToSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.goToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showPropertyGridSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.showPropertyGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomToolStripMenuItem,
            this.widthToolStripMenuItem,
            this.densityToolStripMenuItem,
            this.modeToolStripMenuItem,
            this.colorMapToolStripMenuItem,
            this.saveImageSeparator,
            this.saveImageAsToolStripMenuItem,
            this.copyImageToClipboardToolStripMenuItem,
            this.goToSeparator,
            this.goToToolStripMenuItem,
            this.showPropertyGridSeparator,
            this.showPropertyGridToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(208, 242);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.zoomToolStripMenuItem.Text = "Logical Pixel Size";
            // 
            // widthToolStripMenuItem
            // 
            this.widthToolStripMenuItem.Name = "widthToolStripMenuItem";
            this.widthToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.widthToolStripMenuItem.Text = "Image Width";
            // 
            // densityToolStripMenuItem
            // 
            this.densityToolStripMenuItem.Name = "densityToolStripMenuItem";
            this.densityToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.densityToolStripMenuItem.Text = "Density";
            // 
            // modeToolStripMenuItem
            // 
            this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
            this.modeToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.modeToolStripMenuItem.Text = "Mode";
            // 
            // colorMapToolStripMenuItem
            // 
            this.colorMapToolStripMenuItem.Name = "colorMapToolStripMenuItem";
            this.colorMapToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.colorMapToolStripMenuItem.Text = "Color Map";
            // 
            // saveImageSeparator
            // 
            this.saveImageSeparator.Name = "saveImageSeparator";
            this.saveImageSeparator.Size = new System.Drawing.Size(204, 6);
            // 
            // saveImageAsToolStripMenuItem
            // 
            this.saveImageAsToolStripMenuItem.Name = "saveImageAsToolStripMenuItem";
            this.saveImageAsToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.saveImageAsToolStripMenuItem.Text = "Save Image as...";
            this.saveImageAsToolStripMenuItem.Click += new System.EventHandler(this.saveImageAsToolStripMenuItem_Click);
            // 
            // copyImageToClipboardToolStripMenuItem
            // 
            this.copyImageToClipboardToolStripMenuItem.Name = "copyImageToClipboardToolStripMenuItem";
            this.copyImageToClipboardToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.copyImageToClipboardToolStripMenuItem.Text = "Copy Image to Clipboard";
            this.copyImageToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyImageToClipboardToolStripMenuItem_Click);
            // 
            // goToSeparator
            // 
            this.goToSeparator.Name = "goToSeparator";
            this.goToSeparator.Size = new System.Drawing.Size(204, 6);
            // 
            // goToToolStripMenuItem
            // 
            this.goToToolStripMenuItem.Name = "goToToolStripMenuItem";
            this.goToToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G;
            this.goToToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.goToToolStripMenuItem.Text = "Go To...";
            this.goToToolStripMenuItem.Visible = false;
            this.goToToolStripMenuItem.Click += new System.EventHandler(this.goToToolStripMenuItem_Click);
            // 
            // showPropertyGridSeparator
            // 
            this.showPropertyGridSeparator.Name = "showPropertyGridSeparator";
            this.showPropertyGridSeparator.Size = new System.Drawing.Size(204, 6);
            this.showPropertyGridSeparator.Visible = false;
            // 
            // showPropertyGridToolStripMenuItem
            // 
            this.showPropertyGridToolStripMenuItem.Checked = true;
            this.showPropertyGridToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showPropertyGridToolStripMenuItem.Name = "showPropertyGridToolStripMenuItem";
            this.showPropertyGridToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.showPropertyGridToolStripMenuItem.Text = "Display Properties Grid";
            this.showPropertyGridToolStripMenuItem.Click += new System.EventHandler(this.showPropertyGridToolStripMenuItem_Click);
            // 
            // FileViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Name = "FileViewer";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
