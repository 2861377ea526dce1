/*
 * Runs byte-sequence and pattern searches over the host's stream and shows the results, either as
 * one match for Find Next or as a list for Find All. A click builds a FindEventArgs from the input
 * box, the chosen start and SearchAddress, then hands it to a FindinFile instance. FindinFile
 * reports through progress and completion handlers that re-post themselves to the UI thread,
 * update the label and progress bar, and re-enable the controls disabled when the search began.
 * SearchAddress is shared state that SetCurrentPosition, each Find Next match and list
 * double-clicks all move. The host sets Stream and FileSize before searching, and listens to
 * ShowLocationRequested to navigate.
 */
using BrightIdeasSoftware;
using Common_Globalization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyveNor
{
    /// <summary>
    /// Search dialog for the hex viewer. Searching runs in FindinFile, whose callbacks may arrive
    /// off the UI thread. Matches go back to the viewer through ShowLocationRequested.
    /// </summary>
    class SearchForHexViewer : Form
    {

        /// <summary>
        /// InitializeComponent has to run first because ApplyLanguage and the lines below set
        /// properties on the controls it creates.
        /// </summary>
        public SearchForHexViewer()
        {
            this.InitializeComponent();
            this.ApplyLanguage();
            // Overrides the designer's 8 bytes per line.
            this.hexOrTextInputBoxExtended1.BytesPerLine = 16;
            // Restores the encoding that FormClosing stores in the settings.
            this.hexOrTextInputBoxExtended1.Encoding = HexViewer.Settings.Instance.SearchInFilesTextEncoding;
            // Starts empty, and OnFindNextRequest does nothing while the sequence has zero length.
            this.hexOrTextInputBoxExtended1.SequenceToSearchFor = new byte[0];
            // Each list row is a boxed long address. Both address columns show the row object
            // itself, formatted by their AspectToStringFormat.
            this.olvColumnAddressDecimal.AspectGetter = new AspectGetterDelegate((x) => ((long)x));
            this.olvColumnAddressHex.AspectGetter = new AspectGetterDelegate((x) => ((long)x));
            // The Row column is hidden and has zero width, and its getter returns a constant.
            this.olvColumnNumber.AspectGetter = new AspectGetterDelegate((x) => 1);
            this.olvColumnNumber.IsVisible = false;
        }


        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonClose;
        private Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended hexOrTextInputBoxExtended1;
        private System.Windows.Forms.Label labelSearchResult;
        private System.Windows.Forms.Button buttonFundAll;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button buttonCancelScan;
        private System.Windows.Forms.RadioButton radioButtonStartOfTherFile;
        private System.Windows.Forms.RadioButton radioButtonCurrentLocation;
        private System.Windows.Forms.GroupBox groupBoxStartSearchFrom;
        /// <summary>
        /// Filled only by SetFoundPositions with a List&lt;long&gt;, so each row object is one
        /// boxed address.
        /// </summary>
        private BrightIdeasSoftware.ObjectListView objectListView1;
        private BrightIdeasSoftware.OLVColumn olvColumnAddressDecimal;
        private BrightIdeasSoftware.OLVColumn olvColumnAddressHex;
        private BrightIdeasSoftware.OLVColumn olvColumnNumber;

        /// <summary>
        /// Stays null until the first Find Next creates it; every Find All replaces it.
        /// buttonCancelScan_Click checks it for null.
        /// </summary>
        private FindinFile fif;
        /// <summary>
        /// True when the next Find Next should start from SearchAddress as set by
        /// SetCurrentPosition or the start-of-file option.
        /// </summary>
        private bool useSearchAddressVariablrForFindNext;
        /// <summary>
        /// Start offset of the running search, subtracted from FileSize when progress is computed.
        /// </summary>
        private long BytesToSearchAdjustment;

        public delegate void GoToDialogRequestedHandler(System.EventArgs e);
        private event GoToDialogRequestedHandler GoToDialogRequestedEvent;
        /// <summary>
        /// The add and remove accessors combine delegates into the private field, and
        /// SearchForHexViewer_KeyDown is the only place it is raised.
        /// </summary>
        public event GoToDialogRequestedHandler GoToDialogRequested
        {
            add { GoToDialogRequestedEvent = (GoToDialogRequestedHandler)System.Delegate.Combine(GoToDialogRequestedEvent, value); }
            remove { GoToDialogRequestedEvent = (GoToDialogRequestedHandler)System.Delegate.Remove(GoToDialogRequestedEvent, value); }
        }
        /// <summary>
        /// Passed into every FindEventArgs; this form never reads from it directly.
        /// </summary>
        private VeryGenericStream m_vgs;

        public VeryGenericStream Stream
        {
            get { return this.m_vgs; }
            set { this.m_vgs = value; }
        }

        /// <summary>
        /// Can be called again to refresh the captions. It also resets the current-location caption
        /// to the bare text, dropping the address until SearchAddress is next set.
        /// </summary>
        public void ApplyLanguage()
        {
            this.Text = CommonGlobalization.Instance.Translate("Search For");
            this.buttonCancelScan.Text = CommonGlobalization.Instance.Translate("Cancel Scan");
            this.buttonFundAll.Text = CommonGlobalization.Instance.Translate("&Find All");
            this.buttonClose.Text = CommonGlobalization.Instance.Translate("&Close");
            this.buttonFind.Text = CommonGlobalization.Instance.Translate("&Find Next");
            this.groupBoxStartSearchFrom.Text = CommonGlobalization.Instance.Translate("Start Search From:");
            this.radioButtonStartOfTherFile.Text = CommonGlobalization.Instance.Translate("Start of the file");
            this.radioButtonCurrentLocation.Text = CommonGlobalization.Instance.Translate("Current location");
            this.hexOrTextInputBoxExtended1.ApplyLanguage();
        }
        /// <summary>
        /// The offset that Find Next and Find All start from when "Current location" is selected.
        /// </summary>
        private long m_SearchAddress;
        private long SearchAddress
        {
            get { return this.m_SearchAddress; }
            set
            {
                // The setter also updates the radio button caption. Example: 4096 shows "4,096 Dec
                // / 1000 Hex" with a comma group separator. X2 pads to at least two digits, so 10
                // shows "0A".
                this.radioButtonCurrentLocation.Text = CommonGlobalization.Instance.Translate("Current location") + ": " + value.ToString("###,##0") + " Dec / " + value.ToString("X2") + " Hex";
                this.m_SearchAddress = value;
            }
        }

        /// <summary>
        /// No state of its own; reads and writes go straight to the input box.
        /// </summary>
        public bool CaseSensitiveSearch
        {
            get { return this.hexOrTextInputBoxExtended1.CaseSensitiveSearch; }
            set { this.hexOrTextInputBoxExtended1.CaseSensitiveSearch = value; }
        }
        public TextEncoding Encoding
        {
            get { return this.hexOrTextInputBoxExtended1.Encoding; }
            set { this.hexOrTextInputBoxExtended1.Encoding = value; }
        }
        private long m_FileSize;
        /// <summary>
        /// Used only as the total in the progress calculation in fif_SearchProgress.
        /// </summary>
        public long FileSize
        {
            get { return this.m_FileSize; }
            set { this.m_FileSize = value; }
        }

        private string m_FileName;
        public string FileName
        {
            get { return this.m_FileName; }
            set { this.m_FileName = value; }
        }

        /// <summary>
        /// Lets the host put the caret in the input box after showing the dialog.
        /// </summary>
        public void FocusInputBox()
        {
            this.hexOrTextInputBoxExtended1.FocusActiveBox();
        }

        /// <summary>
        /// Called by the host to move the search start, and by objectListView1_DoubleClick after a
        /// list row is chosen. -1 switches the dialog to a search from the start of the file.
        /// </summary>
        public void SetCurrentPosition(long Address)
        {
            // The search reports from another thread and may do so after the form has closed, so a
            // disposed form ignores the call.
            if (this.Disposing || this.IsDisposed)
                return;
            // Calls from other threads are re-posted to the UI thread. BeginInvoke needs a window
            // handle, which is why IsHandleCreated is checked.
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                // The delegate points back to this same method, which then runs on the UI thread,
                // where InvokeRequired is false.
                SetCurrentPositionDelegate d = new SetCurrentPositionDelegate(this.SetCurrentPosition);
                this.BeginInvoke(d, new object[] { Address });
                return;
            }

            // -1 asks for the start of the file. The radio button is switched and the stored
            // address becomes 0.
            if (Address == -1)
            {
                this.radioButtonStartOfTherFile.Checked = true;
                Address = 0;
            }
            // Goes through the property so the current-location caption shows the new address as
            // well.
            this.SearchAddress = Address;
            // Tells the next Find Next to start from this address.
            this.useSearchAddressVariablrForFindNext = true;
        }

        private delegate void SetCurrentPositionDelegate(Int64 Address);

        /// <summary>
        /// Reached from fif_FindAllComplete; a null or empty list clears the rows and reports no
        /// match.
        /// </summary>
        public void SetFoundPositions(List<long> foundPositions)
        {
            if (this.Disposing || this.IsDisposed)
                return;
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                SetFoundPositionsDelegate d = new SetFoundPositionsDelegate(this.SetFoundPositions);
                this.BeginInvoke(d, new object[] { foundPositions });
                return;
            }

            if (foundPositions != null && foundPositions.Count > 0)
            {
                // Counts from 2 to 999 print as a plain number. Counts of 1,000 and over are
                // grouped by ToString before formatting, so 1500 shows as "1,500".
                if (foundPositions.Count == 1)
                    labelSearchResult.Text = CommonGlobalization.Instance.Translate("Found one occurrence:");
                else if (foundPositions.Count >= 1000)
                    labelSearchResult.Text = string.Format(CommonGlobalization.Instance.Translate("Found more than {0:###,##0} occurrences\nshowing first 1,000:\n(DoubleClick on address to navigate)"), foundPositions.Count.ToString("###,##0"));
                else
                    labelSearchResult.Text = string.Format(CommonGlobalization.Instance.Translate("{0:###,###}  occurences found:\n(DoubleClick on address to navigate)"), foundPositions.Count.ToString());

                var sz = this.ClientSize;
                // Grows the dialog until the list is fully visible: with designer values, 264 +
                // 112 + 10 = 386. The form starts at 261, so the list stays out of view until
                // results arrive.
                sz.Height = this.objectListView1.Top  +  this.objectListView1.Height + 10;
                // Each long is boxed as one row, which the AspectGetters set in the constructor
                // unbox back to long.
                this.objectListView1.Objects = foundPositions;

                // Applied only after the rows are set, so the grown dialog shows a filled list.
                this.ClientSize = sz;
            }
            else
            {


                // The list may already be disposed when this runs late during closing.
                if(!objectListView1.IsDisposed)
                objectListView1.Objects = null;
                labelSearchResult.Text = CommonGlobalization.Instance.Translate("No match found");
            }
            // Resets the wait cursor set when the search started.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Write-only; it goes through SetLabelText, so a search callback can set it from any
        /// thread.
        /// </summary>
        public string FindResultMessage
        {
            set { this.SetLabelText(value); }
        }
        private void SetLabelText(string Text)
        {
            if (this.Disposing || this.IsDisposed)
                return;
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                SetLabelTextDelegate d = new SetLabelTextDelegate(this.SetLabelText);
                this.BeginInvoke(d, new object[] { Text });
                return;
            }

            this.labelSearchResult.Text = Text;
        }

        /// <summary>
        /// Used only to re-post the matching method through BeginInvoke.
        /// </summary>
        private delegate void SetLabelTextDelegate(string Text);
        private delegate void SetFoundPositionsDelegate(List<long> foundPositions);

 

        private void buttonFind_Click(object sender, System.EventArgs e)
        {
            var sz = this.ClientSize;
            // With the designer values the height becomes 246 + 12 + 5 = 263. That ends just above
            // the result list at 264, so a list from an earlier Find All is hidden during a Find
            // Next.
            sz.Height = this.progressBar1.Top + this.progressBar1.Height + 5;
            this.ClientSize = sz;
            // The controls are disabled and the search started inside OnFindNextRequest.
            this.OnFindNextRequest();
        }

        [Description("Fires when Find Button is selected.")]
        [Category("Action")]
        protected virtual void OnFindNextRequest()
        {
            // A null here comes from the input box and marks pattern input rather than a plain
            // byte sequence.
            byte[] seq = this.hexOrTextInputBoxExtended1.SequenceToSearchFor;
            byte[] Mask = null;
            // A null sequence means the input box holds a pattern, and it then supplies the bytes
            // and a mask. For a plain sequence Mask stays null.
            if (seq == null)
                this.hexOrTextInputBoxExtended1.BytePatternToSearch(out seq, out Mask);
            // An empty sequence starts nothing and leaves the controls as they are.
            if (seq.Length > 0)
            {
                // These stay disabled until fif_FindComplete runs, so no second search can start
                // while this one runs.
                this.buttonFind.Enabled = false;
                this.buttonFundAll.Enabled = false;
                this.buttonClose.Enabled = false;
                this.progressBar1.Value = 0;
                this.progressBar1.Visible = true;
                this.buttonCancelScan.Visible = true;
                this.hexOrTextInputBoxExtended1.Enabled = false;
                this.labelSearchResult.Text = CommonGlobalization.Instance.Translate("Searching...");
                // Refresh paints "Searching..." at once instead of waiting for the next paint
                // message.
                this.labelSearchResult.Refresh();
                this.Cursor = Cursors.WaitCursor;
                // The stored SearchAddress is used as the start unless the start-of-file option
                // overrides it below.
                long StartAddress = SearchAddress;
                // A start-of-file search also sets the flag, so the search begins at 0 rather than
                // at the stored address.
                if (this.radioButtonStartOfTherFile.Checked)
                {
                    StartAddress = 0;
                    this.useSearchAddressVariablrForFindNext = true;
                    this.BytesToSearchAdjustment = 0;
                    
                }
                else
                    BytesToSearchAdjustment = StartAddress;

                // UseStartAddress carries the one-shot flag, so only the first search after the
                // start was moved has it set.
                FindEventArgs findEvent = new FindEventArgs
                    (
                    Seq: seq,
                    Mask: Mask,
                    Encoding: hexOrTextInputBoxExtended1.Encoding,
                    CaseSensitive: hexOrTextInputBoxExtended1.CaseSensitiveSearch,
                    ViewMode: hexOrTextInputBoxExtended1.ViewMode,
                    Stream: this.Stream,
                    StartAddress: StartAddress,
                    UseStartAddress: useSearchAddressVariablrForFindNext
                    );

                // This runs from a button click on the UI thread, so the captured context belongs
                // to that thread. The instance is created only once and reused afterwards.
                if (this.fif == null)
                    this.fif = new FindinFile(System.Threading.SynchronizationContext.Current);

                // This is cleared only after it has been copied into findEvent. So only the first
                // Find Next after SetCurrentPosition or a start-of-file search carries true, and
                // later calls pass false until SetCurrentPosition sets it again.
                this.useSearchAddressVariablrForFindNext = false;
                // fif is reused across Find Next calls, so each handler is removed before it is
                // added to keep exactly one subscription. Removing a handler that is not attached
                // does nothing.
                this.fif.FindComplete -= new FindinFile.FindCompleteEventHandler(fif_FindComplete);
                this.fif.FindComplete += new FindinFile.FindCompleteEventHandler(fif_FindComplete);
                this.fif.SearchProgress -= new FindinFile.SeaerchProgressHandler(fif_SearchProgress);
                this.fif.SearchProgress += new FindinFile.SeaerchProgressHandler(fif_SearchProgress);
                // Later Find Next clicks continue from SearchAddress, which fif_FindComplete moves
                // to each match, instead of restarting at offset 0.
                this.radioButtonCurrentLocation.Checked = true;
                // Results come back through fif_FindComplete and progress through
                // fif_SearchProgress.
                this.fif.Find(findEvent);

            }

        }

        /// <summary>
        /// Completion handler for Find Next; it may be called off the UI thread, and it then
        /// re-posts itself like the other callbacks.
        /// </summary>
        void fif_FindComplete(FindinFile.FindCompletedEventArgs e)
        {
            if (this.Disposing || this.IsDisposed)
                return;
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                FindCompleteDelegate fcd = new FindCompleteDelegate(this.fif_FindComplete);
                this.BeginInvoke(fcd, new object[] { e });
                return;
            }

            // A negative address means no match.
            if (e.Address >= 0)
            {
                // Both placeholders take the same address: 4096 shows "4,096 dec" and "1000 hex",
                // and 10 shows "10 dec" and "0A hex".
                string s = CommonGlobalization.Instance.Translate("Found at address:\n{0:###,##0} dec\n{0:X2} hex");
                this.FindResultMessage = string.Format(s, e.Address);
                // Moving SearchAddress here makes the match the starting point of the next Find
                // Next.
                this.SearchAddress = e.Address;
                // Raised after SearchAddress has moved, so a handler that calls SetCurrentPosition
                // with the same address changes nothing.
                this.OnShowLocationRequest(e.Address);
            }
            else
            {
                this.FindResultMessage = CommonGlobalization.Instance.Translate("Not Found");
            }
            // Restores the controls that OnFindNextRequest disabled; a match and a miss both end
            // here.
            this.buttonFind.Enabled = true;
            this.buttonFundAll.Enabled = true;
            this.buttonClose.Enabled = true;
            this.progressBar1.Visible = false;
            this.buttonCancelScan.Visible = false;

            this.hexOrTextInputBoxExtended1.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private delegate void FindCompleteDelegate(FindinFile.FindCompletedEventArgs e);

        [Category("Action")]
        [Description("Fires when Find All Button is selected.")]
        protected virtual void OnFindAllRequest()
        {
            this.buttonFind.Enabled = false;
            this.buttonFundAll.Enabled = false;
            this.buttonClose.Enabled = false;
            this.progressBar1.Value = 0;
            this.progressBar1.Visible = true;
            this.buttonCancelScan.Visible = true;
            this.hexOrTextInputBoxExtended1.Enabled = false;
            this.labelSearchResult.Text = CommonGlobalization.Instance.Translate("Searching...");
            this.labelSearchResult.Refresh();
            this.Cursor = Cursors.WaitCursor;
            // Stays 0 when "Start of the file" is selected.
            long StartAddess = 0;

            if (this.radioButtonCurrentLocation.Checked)
            {
                StartAddess = SearchAddress;
                // Find All from the current location starts at SearchAddress, and the same offset
                // scales the progress bar.
                this.BytesToSearchAdjustment = this.SearchAddress;
            }
            else
                this.BytesToSearchAdjustment = 0;

            byte[] seq = this.hexOrTextInputBoxExtended1.SequenceToSearchFor;
            byte[] Mask = null;
            if (seq == null)
                this.hexOrTextInputBoxExtended1.BytePatternToSearch(out seq, out Mask);
            // UseStartAddress is always false here; the start comes only from StartAddess.
            FindEventArgs findAllEvent = new FindEventArgs
                (
                Seq: seq,
                Mask: Mask,
                Encoding: hexOrTextInputBoxExtended1.Encoding,
                CaseSensitive: hexOrTextInputBoxExtended1.CaseSensitiveSearch,
                ViewMode: hexOrTextInputBoxExtended1.ViewMode,
                Stream: this.Stream,
                StartAddress: StartAddess,
                UseStartAddress: false
                );

            // Each Find All gets a new FindinFile with its own handlers. A following Find Next
            // reuses this instance and attaches FindComplete to it.
            this.fif = new FindinFile(System.Threading.SynchronizationContext.Current);
            this.fif.FindAllComplete += new FindinFile.FindAllCompleteHandler(fif_FindAllComplete);
            this.fif.SearchProgress += new FindinFile.SeaerchProgressHandler(fif_SearchProgress);

            // Progress comes back through fif_SearchProgress and the address list through
            // fif_FindAllComplete.
            this.fif.FindAll(findAllEvent);

        }



        /// <summary>
        /// Shared by Find Next and Find All, since both attach it to their FindinFile instance.
        /// </summary>
        void fif_SearchProgress(FindinFile.SearchProgressEventArgs e)
        {
            if (this.Disposing || this.IsDisposed)
                return;
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                SearchProgressDelegate spd = new SearchProgressDelegate(this.fif_SearchProgress);
                this.BeginInvoke(spd, new object[] { e });
                return;
            }
            // Progress is measured against the bytes from the start offset to the end of the file,
            // not against the whole file. Example: FileSize 10,000, a search started at 4,000 and
            // 3,000 bytes searched give 3,000 / 6,000 = 50.
            uint percent = (uint)(100.0 * ((double)e.BytesSearched / (double)(this.FileSize - this.BytesToSearchAdjustment)));
            // The bar keeps its default Maximum of 100, and Value throws outside Minimum..Maximum,
            // so the percentage is clamped before it is assigned.
            percent = Math.Min(100, percent);
            this.progressBar1.Value = Math.Min(100, (int)percent);
            // Separate wording for a single match; zero and two or more use the plural text with a
            // group-formatted count.
            if (e.ItemsFound == 1)
                labelSearchResult.Text = string.Format(CommonGlobalization.Instance.Translate("Found 1 occurence\nScanned:\n{0:###,##0} bytes"), e.BytesSearched);
            else
                labelSearchResult.Text = string.Format(CommonGlobalization.Instance.Translate("Found {0:###,##0} occurences\nScanned:\n{1:###,##0} bytes"), e.ItemsFound, e.BytesSearched);
        }

        /// <summary>
        /// Completion handler for Find All; it re-posts itself to the UI thread before touching any
        /// control.
        /// </summary>
        void fif_FindAllComplete(FindinFile.FindAllCompletedEventArgs e)
        {
            if (this.Disposing || this.IsDisposed)
                return;
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                SearchCompleteDelegate scd = new SearchCompleteDelegate(this.fif_FindAllComplete);
                this.BeginInvoke(scd, new object[] { e });
                return;
            }

            try
            {
                // Layout is suspended while the list is filled and the dialog resized. It is
                // resumed in finally even if that throws.
                this.SuspendLayout();
                // Already on the UI thread, so SetFoundPositions runs at once without re-posting.
                // It also resets the wait cursor.
                this.SetFoundPositions(e.Addresses);
                this.buttonFind.Enabled = true;
                this.buttonFundAll.Enabled = true;
                this.buttonClose.Enabled = true;
                this.progressBar1.Visible = false;
                this.buttonCancelScan.Visible = false;
                this.hexOrTextInputBoxExtended1.Enabled = true;
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private delegate void SearchCompleteDelegate(FindinFile.FindAllCompletedEventArgs e);

        private delegate void SearchProgressDelegate(FindinFile.SearchProgressEventArgs e);

        public delegate void FindRequestHandler(FindEventArgs e);

        public delegate void FindAllRequestHandler(FindEventArgs e);

        public delegate void CaseSensistiveChangedRequestHandler(Syvenor.HexOrTextInputBox.CaseSensitiveChangedEventArgs e);
        [Category("Action")]
        [Description("Fires when CaseSensitive value is changed.")]
        public event CaseSensistiveChangedRequestHandler CaseSensistiveChangedRequested;
        /// <summary>
        /// Raised from the input box's CaseSensitiveChanged handler; with no subscriber nothing
        /// happens.
        /// </summary>
        protected virtual void OnCaseSensistiveChangedRequest(bool CaseSensistiveSearch)
        {
            if (this.CaseSensistiveChangedRequested != null)
            {
                Syvenor.HexOrTextInputBox.CaseSensitiveChangedEventArgs e = new Syvenor.HexOrTextInputBox.CaseSensitiveChangedEventArgs(CaseSensistiveSearch);
                this.CaseSensistiveChangedRequested(e);
            }
        }


        public delegate void EncodingChangedRequestHandler(Syvenor.HexOrTextInputBox.EncodingChangedEventArgs e);
        [Category("Action")]
        [Description("Fires when Encoding value is changed.")]
        public event EncodingChangedRequestHandler EncodingChangedRequested;
        /// <summary>
        /// Raised from the input box's EncodingChanged handler so the host can follow the encoding
        /// change; with no subscriber nothing happens.
        /// </summary>
        protected virtual void OnEncodingChangedRequest(TextEncoding encoding)
        {
            if (this.EncodingChangedRequested != null)
            {
                Syvenor.HexOrTextInputBox.EncodingChangedEventArgs e = new Syvenor.HexOrTextInputBox.EncodingChangedEventArgs(encoding);
                this.EncodingChangedRequested(e);
            }
        }

    

        public delegate void ShowLocationRequestHandler(ShowLocationEventArgs e);
        /// <summary>
        /// Fires when Find Address list box is clicked.
        /// </summary>
        [Category("Action")]
        [Description("Fires when Find Address list box is clicked.")]
        public event ShowLocationRequestHandler ShowLocationRequested;
        /// <summary>
        /// Without a subscriber the user gets a message box instead of the request being dropped
        /// silently.
        /// </summary>
        protected virtual void OnShowLocationRequest(long Address)
        {
            if (this.ShowLocationRequested != null)
            {
                ShowLocationEventArgs e = new ShowLocationEventArgs(Address);
                this.ShowLocationRequested(e);
            }
            else
                MessageBox.Show("there is no event associated with 'ShowLocation'");
        }
        /// <summary>
        /// Closing runs SearchForHexViewer_FormClosing, which saves the encoding and cancels any
        /// running scan.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void hexOrTextInputBoxExtended1_EncodingChanged(Syvenor.HexOrTextInputBox.EncodingChangedEventArgs e)
        {
            this.OnEncodingChangedRequest(e.Encoding);
        }

        private void hexOrTextInputBoxExtended1_ViewModeChanged(Syvenor.HexOrTextInputBox.ViewModeChangedEventArgs e)
        {

        }

        private void hexOrTextInputBoxExtended1_SearchedValueChanged(Syvenor.HexOrTextInputBox.SearchedValueChangedEventArgs e)
        {
            // Find Next and Find All are usable only while there is something to search for.
            if (e.SearchedValue.Length > 0)
            {
                this.buttonFind.Enabled = true;
                this.buttonFundAll.Enabled = true;
            }
            else
            {
                this.buttonFind.Enabled = false;
                this.buttonFundAll.Enabled = false;
            }
        }

        /// <summary>
        /// Shrinks the dialog to end at the progress bar, as Find Next does, so the old list is
        /// hidden. SetFoundPositions grows the dialog again when the results arrive.
        /// </summary>
        private void buttonFundAll_Click(object sender, EventArgs e)
        {
            var sz = this.ClientSize;
            sz.Height = this.progressBar1.Top + this.progressBar1.Height + 5;
            this.ClientSize = sz;
            this.OnFindAllRequest();
        }

        private void ListBoxFoundLocations_DoubleClick(object sender, EventArgs e)
        {
            
        }

        #region private members
        private void hexOrTextInputBoxExtended1_Load(object sender, EventArgs e)
        {

        }


        private void hexOrTextInputBoxExtended1_Click(object sender, EventArgs e)
        {

        }

        private void hexOrTextInputBoxExtended1_CaseSensitiveChanged(Syvenor.HexOrTextInputBox.CaseSensitiveChangedEventArgs e)
        {
            this.OnCaseSensistiveChangedRequest(e.CaseSensitive);
        }

        private void hexOrTextInputBoxExtended1_SearchedBinaryPatternChanged(Syvenor.HexOrTextInputBox.BinaryPatternValueChangedEvenArgs e)
        {
            // For pattern input the buttons follow the mask length, not a byte sequence.
            if (e.Mask.Length > 0)
            {
                this.buttonFind.Enabled = true;
                this.buttonFundAll.Enabled = true;
            }
            else
            {
                this.buttonFind.Enabled = false;
                this.buttonFundAll.Enabled = false;
            }
        }

        private void buttonCancelScan_Click(object sender, EventArgs e)
        {
            // Sets the cancel flag on the current search. Before the first search there is nothing
            // to cancel.
            if (this.fif != null)
                this.fif.Cancel = true;
        }

        private void SearchForHexViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saved so that the next dialog's constructor opens with the same encoding.
            HexViewer.Settings.Instance.SearchInFilesTextEncoding = this.hexOrTextInputBoxExtended1.Encoding;
            // Requests cancellation of a running scan as the dialog closes.
            this.buttonCancelScan_Click(null, null);
        }

        private void radioButtonCurrentLocation_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void objectListView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selected row is ignored.
            if (objectListView1.SelectedObject != null)
            {
                // Rows are boxed longs, so the selection unboxes directly to an address.
                long address = ((long)objectListView1.SelectedObject);
                OnShowLocationRequest(address);
                // Also makes the chosen address the start of the next Find Next, from the current
                // location even after a Find All from the start of the file.
                this.radioButtonCurrentLocation.Checked = true;
                this.SetCurrentPosition(address);
            }
        }

        private void objectListView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void SearchForHexViewer_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Ctrl+G reaches the form even while a child control has focus.
            // Nothing happens without a subscriber.
            if (e.Modifiers == Keys.Control
                && e.KeyCode == Keys.G
                && GoToDialogRequestedEvent != null)
                GoToDialogRequestedEvent(new System.EventArgs());


        }
        #endregion

        /// <summary>
        /// components holds designer-created non-control parts; base.Dispose then disposes the
        /// child controls. Callbacks that arrive afterwards stop at their IsDisposed checks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor later overrides BytesPerLine, Encoding and the Row
        /// column. The form starts 261 high, so the list placed at 264 is out of view until
        /// SetFoundPositions grows the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelSearchResult = new System.Windows.Forms.Label();
            this.buttonFundAll = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonCancelScan = new System.Windows.Forms.Button();
            this.radioButtonStartOfTherFile = new System.Windows.Forms.RadioButton();
            this.radioButtonCurrentLocation = new System.Windows.Forms.RadioButton();
            this.groupBoxStartSearchFrom = new System.Windows.Forms.GroupBox();
            this.objectListView1 = new BrightIdeasSoftware.ObjectListView();
            this.olvColumnNumber = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnAddressDecimal = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnAddressHex = new BrightIdeasSoftware.OLVColumn();
            this.hexOrTextInputBoxExtended1 = new Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended();
            this.groupBoxStartSearchFrom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonFind
            // 
            this.buttonFind.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFind.Location = new System.Drawing.Point(228, 206);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(75, 23);
            this.buttonFind.TabIndex = 12;
            this.buttonFind.Text = "&Find Next";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(387, 205);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 13;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelSearchResult
            // 
            this.labelSearchResult.AutoSize = true;
            this.labelSearchResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSearchResult.Location = new System.Drawing.Point(12, 205);
            this.labelSearchResult.Name = "labelSearchResult";
            this.labelSearchResult.Size = new System.Drawing.Size(16, 13);
            this.labelSearchResult.TabIndex = 16;
            this.labelSearchResult.Text = "   ";
            // 
            // buttonFundAll
            // 
            this.buttonFundAll.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFundAll.Location = new System.Drawing.Point(307, 205);
            this.buttonFundAll.Name = "buttonFundAll";
            this.buttonFundAll.Size = new System.Drawing.Size(75, 23);
            this.buttonFundAll.TabIndex = 17;
            this.buttonFundAll.Text = "&Find All";
            this.buttonFundAll.UseVisualStyleBackColor = true;
            this.buttonFundAll.Click += new System.EventHandler(this.buttonFundAll_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(9, 246);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(453, 12);
            this.progressBar1.TabIndex = 19;
            this.progressBar1.Value = 50;
            this.progressBar1.Visible = false;
            // 
            // buttonCancelScan
            // 
            this.buttonCancelScan.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.buttonCancelScan.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonCancelScan.Location = new System.Drawing.Point(138, 206);
            this.buttonCancelScan.Name = "buttonCancelScan";
            this.buttonCancelScan.Size = new System.Drawing.Size(84, 23);
            this.buttonCancelScan.TabIndex = 20;
            this.buttonCancelScan.Text = "Cancel Scan";
            this.buttonCancelScan.UseVisualStyleBackColor = true;
            this.buttonCancelScan.Visible = false;
            this.buttonCancelScan.Click += new System.EventHandler(this.buttonCancelScan_Click);
            // 
            // radioButtonStartOfTherFile
            // 
            this.radioButtonStartOfTherFile.AutoSize = true;
            this.radioButtonStartOfTherFile.Location = new System.Drawing.Point(18, 37);
            this.radioButtonStartOfTherFile.Name = "radioButtonStartOfTherFile";
            this.radioButtonStartOfTherFile.Size = new System.Drawing.Size(93, 17);
            this.radioButtonStartOfTherFile.TabIndex = 22;
            this.radioButtonStartOfTherFile.Text = "Start of the file";
            this.radioButtonStartOfTherFile.UseVisualStyleBackColor = true;
            // 
            // radioButtonCurrentLocation
            // 
            this.radioButtonCurrentLocation.AutoSize = true;
            this.radioButtonCurrentLocation.Checked = true;
            this.radioButtonCurrentLocation.Location = new System.Drawing.Point(18, 19);
            this.radioButtonCurrentLocation.Name = "radioButtonCurrentLocation";
            this.radioButtonCurrentLocation.Size = new System.Drawing.Size(168, 17);
            this.radioButtonCurrentLocation.TabIndex = 23;
            this.radioButtonCurrentLocation.TabStop = true;
            this.radioButtonCurrentLocation.Text = "Current location (123,123,123)";
            this.radioButtonCurrentLocation.UseVisualStyleBackColor = true;
            this.radioButtonCurrentLocation.CheckedChanged += new System.EventHandler(this.radioButtonCurrentLocation_CheckedChanged);
            // 
            // groupBoxStartSearchFrom
            // 
            this.groupBoxStartSearchFrom.Controls.Add(this.radioButtonStartOfTherFile);
            this.groupBoxStartSearchFrom.Controls.Add(this.radioButtonCurrentLocation);
            this.groupBoxStartSearchFrom.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxStartSearchFrom.Location = new System.Drawing.Point(9, 9);
            this.groupBoxStartSearchFrom.Name = "groupBoxStartSearchFrom";
            this.groupBoxStartSearchFrom.Size = new System.Drawing.Size(456, 60);
            this.groupBoxStartSearchFrom.TabIndex = 24;
            this.groupBoxStartSearchFrom.TabStop = false;
            this.groupBoxStartSearchFrom.Text = "Start Search From:";
            // 
            // objectListView1
            // 
            this.objectListView1.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.objectListView1.AllColumns.Add(this.olvColumnNumber);
            this.objectListView1.AllColumns.Add(this.olvColumnAddressDecimal);
            this.objectListView1.AllColumns.Add(this.olvColumnAddressHex);
            this.objectListView1.AllowColumnReorder = true;
            this.objectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnNumber,
            this.olvColumnAddressDecimal,
            this.olvColumnAddressHex});
            this.objectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListView1.EmptyListMsg = "No Items Found";
            this.objectListView1.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.HasCollapsibleGroups = false;
            this.objectListView1.HideSelection = false;
            this.objectListView1.Location = new System.Drawing.Point(9, 264);
            this.objectListView1.MultiSelect = false;
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.SelectAllOnControlA = false;
            this.objectListView1.ShowGroups = false;
            this.objectListView1.Size = new System.Drawing.Size(456, 112);
            this.objectListView1.TabIndex = 25;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.UseHotItem = true;
            this.objectListView1.View = System.Windows.Forms.View.Details;
            this.objectListView1.SelectedIndexChanged += new System.EventHandler(this.objectListView1_SelectedIndexChanged);
            this.objectListView1.DoubleClick += new System.EventHandler(this.objectListView1_DoubleClick);
            // 
            // olvColumnNumber
            // 
            this.olvColumnNumber.IsEditable = false;
            this.olvColumnNumber.IsVisible = false;
            this.olvColumnNumber.MaximumWidth = 0;
            this.olvColumnNumber.MinimumWidth = 0;
            this.olvColumnNumber.Text = "Row";
            this.olvColumnNumber.Width = 0;
            // 
            // olvColumnAddressDecimal
            // 
            this.olvColumnAddressDecimal.AspectToStringFormat = "{0:###,##0}";
            this.olvColumnAddressDecimal.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColumnAddressDecimal.IsEditable = false;
            this.olvColumnAddressDecimal.Text = "Decimal";
            this.olvColumnAddressDecimal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColumnAddressDecimal.Width = 100;
            // 
            // olvColumnAddressHex
            // 
            this.olvColumnAddressHex.AspectToStringFormat = "{0:X2}";
            this.olvColumnAddressHex.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColumnAddressHex.IsEditable = false;
            this.olvColumnAddressHex.Text = "Hex";
            this.olvColumnAddressHex.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColumnAddressHex.Width = 90;
            // 
            // hexOrTextInputBoxExtended1
            // 
            this.hexOrTextInputBoxExtended1.BytesPerLine = 8;
            this.hexOrTextInputBoxExtended1.CaseSensitiveSearch = true;
            this.hexOrTextInputBoxExtended1.Dock = System.Windows.Forms.DockStyle.Top;
            this.hexOrTextInputBoxExtended1.Encoding = default(TextEncoding);
            this.hexOrTextInputBoxExtended1.Location = new System.Drawing.Point(9, 69);
            this.hexOrTextInputBoxExtended1.Name = "hexOrTextInputBoxExtended1";
            this.hexOrTextInputBoxExtended1.SequenceToSearchFor = new byte[0];
            this.hexOrTextInputBoxExtended1.Size = new System.Drawing.Size(456, 131);
            this.hexOrTextInputBoxExtended1.TabIndex = 15;
            this.hexOrTextInputBoxExtended1.ViewMode = default(HexOrTextViewMode);
            this.hexOrTextInputBoxExtended1.EncodingChanged += new Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended.EncodingChangedRequestHandler(this.hexOrTextInputBoxExtended1_EncodingChanged);
            this.hexOrTextInputBoxExtended1.ViewModeChanged += new Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended.ViewModeChangedRequestHandler(this.hexOrTextInputBoxExtended1_ViewModeChanged);
            this.hexOrTextInputBoxExtended1.SearchedValueChanged += new Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended.SearchedValueChangedRequestHandler(this.hexOrTextInputBoxExtended1_SearchedValueChanged);
            this.hexOrTextInputBoxExtended1.SearchedBinaryPatternChanged += new Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended.SearchedBinaryPatternChangedRequestHandler(this.hexOrTextInputBoxExtended1_SearchedBinaryPatternChanged);
            this.hexOrTextInputBoxExtended1.CaseSensitiveChanged += new Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended.CaseSensitiveChangedRequestHandler(this.hexOrTextInputBoxExtended1_CaseSensitiveChanged);
            this.hexOrTextInputBoxExtended1.Load += new System.EventHandler(this.hexOrTextInputBoxExtended1_Load);
            this.hexOrTextInputBoxExtended1.Click += new System.EventHandler(this.hexOrTextInputBoxExtended1_Click);
            // 
            // SearchForHexViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 261);
            this.Controls.Add(this.objectListView1);
            this.Controls.Add(this.buttonCancelScan);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonFundAll);
            this.Controls.Add(this.labelSearchResult);
            this.Controls.Add(this.hexOrTextInputBoxExtended1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.groupBoxStartSearchFrom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchForHexViewer";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search For";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchForHexViewer_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchForHexViewer_KeyDown);
            this.groupBoxStartSearchFrom.ResumeLayout(false);
            this.groupBoxStartSearchFrom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
