using System;
using System.Drawing;
using System.Windows.Forms;

using SyveNor.WinForms;

namespace SyveNor
{
    /// <summary>
    /// The main window: one tab page for each of the program's screens.
    /// </summary>
    public class MainForm : Form
    {
        private TabControl tabControl = new TabControl();
        private TabPage tabPageHex = new TabPage("Hex");
        private VerySimpleListView hexView = new VerySimpleListView();
        private TabPage tabPageVisualizer = new TabPage("Visualizer");
        private FileViewer fileViewer = new FileViewer();
        private PropertyGrid propertyGrid = new PropertyGrid();
        private ViewerProperties viewerProperties = new ViewerProperties();
        private TabPage tabPageEncryption = new TabPage("Encryption");
        private EncryptionDlg encryptionDlg = new EncryptionDlg();

        public MainForm(string fileSpec)
        {
            this.Text = "SyveNor";
            this.ClientSize = new Size(900, 640);

            hexView.Dock = DockStyle.Fill;
            // A plain file has no named address ranges and no alternate data streams.
            hexView.NamedAddressRanges = new NamedAddressRanges();
            hexView.ADSEnabled = false;
            hexView.FileDropped += hexView_FileDropped;
            hexView.FileSpec = fileSpec;
            tabPageHex.Controls.Add(hexView);

            // The visualizer draws the stream the hex view loaded; the grid beside it shows and
            // sets the viewer's settings.
            hexView.FileLoaded += hexView_FileLoaded;
            fileViewer.Dock = DockStyle.Fill;
            // The viewer reads its stream on every click and key, so it waits for one.
            fileViewer.Enabled = false;
            fileViewer.ColorMapChanged += fileViewer_ColorMapChanged;
            fileViewer.PropertyGridVisiblityChanged += fileViewer_PropertyGridVisiblityChanged;
            fileViewer.ZoomChanged += fileViewer_SettingChanged;
            fileViewer.ImageWidthChanged += fileViewer_SettingChanged;
            fileViewer.DensityChanged += fileViewer_SettingChanged;
            fileViewer.VisualizerModeChanged += fileViewer_SettingChanged;
            propertyGrid.Dock = DockStyle.Right;
            propertyGrid.Width = 280;
            propertyGrid.Visible = fileViewer.PropertyGridVisible;
            propertyGrid.PropertyValueChanged += propertyGrid_PropertyValueChanged;
            viewerProperties.AvailableColorMapValues = fileViewer.ColorMaps;
            fileViewer_SettingChanged(fileViewer, EventArgs.Empty);
            propertyGrid.SelectedObject = viewerProperties;
            tabPageVisualizer.Controls.Add(fileViewer);
            tabPageVisualizer.Controls.Add(propertyGrid);

            encryptionDlg.Dock = DockStyle.Fill;
            encryptionDlg.CloseRequested += encryptionDlg_CloseRequested;
            tabPageEncryption.Controls.Add(encryptionDlg);

            tabControl.Dock = DockStyle.Fill;
            tabControl.TabPages.Add(tabPageHex);
            tabControl.TabPages.Add(tabPageVisualizer);
            tabControl.TabPages.Add(tabPageEncryption);
            this.Controls.Add(tabControl);
        }

        /// <summary>
        /// A file dropped on the hex view is opened in it.
        /// </summary>
        private void hexView_FileDropped(DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null && files.Length > 0)
            {
                hexView.FileSpec = files[0];
            }
        }

        /// <summary>
        /// The hex view loads on a worker thread; the visualizer takes its stream on the window's
        /// thread.
        /// </summary>
        private void hexView_FileLoaded(FileLoadingCompleteEventArgs e)
        {
            BeginInvoke((Action)(() =>
            {
                fileViewer.FileStream = e.Stream;
                fileViewer.Enabled = e.Stream != null;
            }));
        }

        /// <summary>
        /// The colour map chosen in the viewer becomes the one in use, and the viewer draws with
        /// its colours.
        /// </summary>
        private void fileViewer_ColorMapChanged(object sender, EventArgs e)
        {
            HexViewer.Settings.Instance.ActiveVisualizerColorMapName = fileViewer.ColorMapName;
            fileViewer.ColorMap = HexViewer.Settings.Instance.ActiveVisualizerColorMap().Colors;
            fileViewer_SettingChanged(sender, e);
        }

        private void fileViewer_PropertyGridVisiblityChanged(object sender, EventArgs e)
        {
            propertyGrid.Visible = fileViewer.PropertyGridVisible;
        }

        /// <summary>
        /// The grid shows the viewer's settings.
        /// </summary>
        private void fileViewer_SettingChanged(object sender, EventArgs e)
        {
            viewerProperties.Zoom = (ZoomFactorEnum)fileViewer.ZoomFactor;
            viewerProperties.Width = fileViewer.PixelsPerLine;
            viewerProperties.Density = fileViewer.BytesPerPixel;
            viewerProperties.Mode = fileViewer.VisualizerMode;
            viewerProperties.ColorMap = fileViewer.ColorMapName;
            propertyGrid.Refresh();
        }

        /// <summary>
        /// An edit in the grid applies to the viewer.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            fileViewer.ZoomFactor = (int)viewerProperties.Zoom;
            fileViewer.PixelsPerLine = viewerProperties.Width;
            fileViewer.BytesPerPixel = viewerProperties.Density;
            fileViewer.VisualizerMode = viewerProperties.Mode;
            fileViewer.ColorMapName = viewerProperties.ColorMap;
            fileViewer_ColorMapChanged(fileViewer, EventArgs.Empty);
        }

        private void encryptionDlg_CloseRequested(object sender, EventArgs e)
        {
            tabControl.SelectedIndex = 0;
        }
    }
}
