/*
 * Searches byte data for a pattern: a file path opened through WinApiFile, a VeryGenericStream or
 * a MemoryMappedStream. The pattern is either compared as bytes, optionally masked, or decoded to
 * text in a chosen encoding and compared case-insensitively. Every search reads the data in 2 MiB
 * windows into one shared buffer and, after a window with no further hit, backs the next read up
 * by the pattern length less one byte or character, so a match crossing a window edge is still
 * found. Find and FindAll start a new thread and report through FindComplete, FindAllComplete and
 * SearchProgress raised on that thread; FindInStream blocks and returns the address.
 * m_FindStartPosition carries state between single searches, and Cancel stops the loops.
 */
using System;
using System.Collections.Generic;
using System.IO;




using System.Threading;
using Win32;


namespace SyveNor
{
    public class FindinFile
    {
        #region Private variables & Constructor

        /// <summary>
        /// Size of each read window. The search loops keep going only while a read returns at least
        /// the pattern's length, so a short read at the end of the data ends the search.
        /// </summary>
        const Int32 BufferSize = 2097152; //1024 * 1024 * 2

        /// <summary>
        /// One buffer shared by every search this instance runs, allocated once in the constructor
        /// and refilled on each window read; isMatch and isMatchCaseInsensitive scan it in place.
        /// </summary>
        private byte[] TmpArr;


        /// <summary>
        /// Address where the next Find or FindInStream begins when its request does not set
        /// UseStartAddress. It is moved past each hit, and reset to 0 after a miss and after every
        /// FindAll.
        /// </summary>
        private Int64 m_FindStartPosition;

        /// <summary>
        /// Result of the last FindAll, written by the worker thread just before FindAllComplete is
        /// raised; the handler receives this same list object.
        /// </summary>
        private volatile List<Int64> foundPositions;

        //Used for Asynch Operation
        private SynchronizationContext m_SynchCtx;

        /// <summary>
        /// Read by every search loop; written through the Cancel property and reset to false at the
        /// start of Find, FindAll and FindInStream.
        /// </summary>
        private volatile Boolean m_Cancel;

        /// <summary>
        /// Pattern decoded as text, read only by the case-insensitive paths. It is replaced only
        /// when a request brings a non-empty pattern, so otherwise the text of an earlier request
        /// stays in effect.
        /// </summary>
        private string SearchForText = "";


        public FindinFile(SynchronizationContext ctx)
        {
            m_SynchCtx = ctx;
            TmpArr = new byte[BufferSize];
        }
        #endregion

        #region Public Asynch (non Blocking methods)

        /// <summary>
        /// Returns at once; the hits arrive through FindAllComplete. SearchForText is decoded here
        /// on the caller's thread before the worker thread starts, so the worker sees the new text.
        /// </summary>
        public void FindAll(FindEventArgs e)
        {
            Cancel = false;
            if (e.SearchPattern != null && e.SearchPattern.Length > 0)
            {
                SearchForText = getSearchPatternAsString(e.SearchPattern, e.Encoding);
            }

            FindAllBinaryPatterns(e);
        }

        /// <summary>
        /// Initialised when the instance is created, so a report within 300 ms of construction is
        /// dropped as well.
        /// </summary>
        DateTime m_LastReportedProgress = DateTime.Now;
        #region Raise Asyncrhonous Events for SearchInProgress

        /// <summary>
        /// Throttled report used by the stream single searches. A call is dropped unless more than
        /// 300 ms passed since the last accepted one; e.g. with the last report at 0 ms, calls at
        /// 100 and 250 ms are dropped and one at 350 ms is raised. The timestamp moves even when no
        /// handler is attached.
        /// </summary>
        private void OnSearchInProgress(Int64 Position, int ItemsFound)
        {
            //Do not report too frequently, it will consume all CPU and slow down the app.
            if (DateTime.Now.Subtract(m_LastReportedProgress).TotalMilliseconds > 300)
            {
                if (this.SearchProgress != null)
                {
                    SearchProgressEventArgs e = new SearchProgressEventArgs(Position, ItemsFound);
                    SearchProgress(e);
                }
                m_LastReportedProgress = DateTime.Now;
            }
        }
        #endregion

        #region SearchInProgress
        //event updates UI
        public delegate void SeaerchProgressHandler(SearchProgressEventArgs e);
        /// <summary>
        /// Invoked directly by the searching code, so handlers run on the worker thread for Find
        /// and FindAll and on the caller's thread for FindInStream.
        /// </summary>
        public event SeaerchProgressHandler SearchProgress;

        /// <summary>
        /// BytesSearched is filled with a running byte count by FindAll, but with the current
        /// stream address by the single searches.
        /// </summary>
        public class SearchProgressEventArgs : EventArgs
        {
            private Int64 m_BytesSearched;
            private int m_ItemsFound;
            public SearchProgressEventArgs(Int64 BytesSearched, int itemsFound)
            {
                m_BytesSearched = BytesSearched;
                m_ItemsFound = itemsFound;
            }

            public int ItemsFound
            {
                get { return m_ItemsFound; }
                set { m_ItemsFound = value; }
            }

            public Int64 BytesSearched
            {
                get { return m_BytesSearched; }
                set { m_BytesSearched = value; }
            }
        }

        #endregion
        #endregion

        #region Public Synchronous (Blocking) methods

        /// <summary>
        /// Blocking single search. Returns the address of the first hit at or after the start
        /// position, or -1 when nothing is found, when cancelled or when the search throws. Calling
        /// it again without UseStartAddress continues after the previous hit.
        /// </summary>
        public Int64 FindInStream(FindInStreamEventArgs e)
        {
            Cancel = false;
            if (e.SearchPattern != null && e.SearchPattern.Length > 0)
            {
                SearchForText = getSearchPatternAsString(e.SearchPattern, e.Encoding);
            }

            return FindBinaryPatternsInStream(e);
        }
        #endregion

        #region Asynch (non-Blocking methods) + Events and Delegates

        /// <summary>
        /// Returns at once; the address, or -1, arrives through FindComplete on the worker thread.
        /// </summary>
        public void Find(FindEventArgs e)
        {
            Cancel = false;

            if (e.SearchPattern != null && e.SearchPattern.Length > 0)
            {
                SearchForText = getSearchPatternAsString(e.SearchPattern, e.Encoding);
            }
            
            FindBinaryPatterns(e);
        }

        #region On Complete Event
        public delegate void FindCompleteEventHandler(FindCompletedEventArgs e);
        public event FindCompleteEventHandler FindComplete;

        public class FindCompletedEventArgs : EventArgs
        {
            private Int64 m_Addresses;
            public FindCompletedEventArgs(Int64 Address)
            {
                m_Addresses = Address;
            }

            /// <summary>
            /// Holds -1 when the search found nothing, was cancelled or failed.
            /// </summary>
            public Int64 Address
            {
                get { return m_Addresses; }
                set { m_Addresses = value; }
            }
        }
        #endregion

        #region OnAllComoplete Event
        public delegate void FindAllCompleteHandler(FindAllCompletedEventArgs e);

        public event FindAllCompleteHandler FindAllComplete;
        /// <summary>
        /// Addresses is the foundPositions list itself, holding at most 1000 entries.
        /// </summary>
        public class FindAllCompletedEventArgs : EventArgs
        {
            private List<Int64> m_Addresses;
            public FindAllCompletedEventArgs(List<Int64> Addresses)
            {
                m_Addresses = Addresses;
            }

            public List<Int64> Addresses
            {
                get { return m_Addresses; }
                set { m_Addresses = value; }
            }
        }
        #endregion
        #endregion

        #region Helpers

        /// <summary>
        /// Takes effect at the next check in a search loop: a single search then returns -1, and
        /// FindAll publishes the hits found so far.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return m_Cancel;
            }
            set
            {
                m_Cancel = value;
            }
        }


        /// <summary>
        /// Gives the text form of the pattern bytes for the case-insensitive paths; any
        /// TextEncoding value not listed falls through to an empty string.
        /// </summary>
        private static string getSearchPatternAsString(byte[] SearchPattern, TextEncoding Encoding)
        {
            switch (Encoding)
            {
                case TextEncoding.ASCII:
                    return System.Text.Encoding.ASCII.GetString(SearchPattern);
                case TextEncoding.BigEndianUnicode:
                    return System.Text.Encoding.BigEndianUnicode.GetString(SearchPattern);
                case TextEncoding.Unicode:
                    return System.Text.Encoding.Unicode.GetString(SearchPattern);
                case TextEncoding.UTF8:
                    return System.Text.Encoding.UTF8.GetString(SearchPattern);
            }
            return "";
        }

        /// <summary>
        /// Bytes per character of the text search. The text paths back up by whole characters
        /// between windows, so UTF-16 text stays aligned on the same bytes as the first window.
        /// </summary>
        internal static int charLength(TextEncoding Encoding)
        {
            // Example: the text "ab" in Unicode is a 4-byte pattern, so after a missed window the
            // next read starts 4 - 2 = 2 bytes before the previous window's end, keeping reads on
            // even offsets when the start was even.
            return Encoding == TextEncoding.Unicode || Encoding == TextEncoding.BigEndianUnicode ? 2 : 1;
        }
        #endregion

        #region Private search implementation

        private void FindAllBinaryPatterns(object args)
        {
            // A Thread is foreground by default, so a running search keeps the process alive until
            // it finishes or Cancel is set.
            var thread = new Thread(new ParameterizedThreadStart(findAllBinaryPatternsOb));
            thread.Start(args);
        }

        /// <summary>
        /// Example: a 4-byte pattern found at 100 returns 100 and the next call starts at 104; a
        /// miss returns -1 and the next call starts again at 0.
        /// </summary>
        private Int64 FindBinaryPatternsInStream(FindInStreamEventArgs e)
        {
            if (e.UseStartAddress) m_FindStartPosition = e.StartAddress;
            m_position = doesFileContainsBinaryPattern(e.StreamToSearch, m_FindStartPosition, e.SearchPattern,
                e.SearchMask, e.CaseSensitive, e.ViewMode, e.Encoding);
            if (m_position >= 0)
            {
                m_FindStartPosition = m_position + e.SearchPattern.Length;
            }
            else
            {
                m_FindStartPosition = 0; //reinitalize to Start of file the next time 
            }

            return m_position;
        }


        /// <summary>
        /// Last single-search result, written both by FindInStream and by the Find worker thread.
        /// </summary>
        Int64 m_position;
        private void FindBinaryPatterns(object args)
        {
            var thread = new Thread(new ParameterizedThreadStart(findBinaryPatternsOb));
            thread.Start(args);
        }

        /// <summary>
        /// Runs on the thread started by FindBinaryPatterns. m_FindStartPosition is moved forward
        /// or reset only when a FindComplete handler is attached, and that handler is called on
        /// this thread.
        /// </summary>
        private void findBinaryPatternsOb(object ob)
        {
            FindEventArgs e = (FindEventArgs)ob;
            if (e.UseStartAddress) m_FindStartPosition = e.StartAddress;
            m_position = doesFileContainsBinaryPattern(e.Stream, m_FindStartPosition, e.SearchPattern,
                e.SearchMask, e.CaseSensitive, e.ViewMode, e.Encoding);
            if (FindComplete != null)
            {
                if (m_position >= 0)
                {
                    m_FindStartPosition = m_position + e.SearchPattern.Length;
                }
                else
                {
                    m_FindStartPosition = 0; //reinitalize to Start of file the next time 
                }
                FindCompletedEventArgs fin = new FindCompletedEventArgs(m_position);
                FindComplete(fin);
            }
        }

        /// <summary>
        /// Calls the findAllBinaryPatterns overload matching the type of e.Stream. It always starts
        /// from e.StartAddress, whatever UseStartAddress says, and afterwards resets
        /// m_FindStartPosition so the next single search begins at 0.
        /// </summary>
        private void findAllBinaryPatternsOb(object ob)
        {
            FindEventArgs e = (FindEventArgs)ob;
            findAllBinaryPatterns(e.Stream, e.SearchPattern, e.SearchMask, e.CaseSensitive, e.ViewMode, e.Encoding, e.StartAddress);
            m_FindStartPosition = 0; //reinitalize to Start of file the next time 
            if (FindAllComplete != null)
            {
                FindAllCompletedEventArgs fin = new FindAllCompletedEventArgs(foundPositions);
                FindAllComplete(fin);
            }
        }

        #region findAllBinaryPatterns Regular Stream

        /// <summary>
        /// StartAddress is the next file offset to read and localPositionContainer the file offset
        /// of TmpArr[0]. Each window is scanned repeatedly from intialFindOffset; a hit is recorded
        /// as window start plus its offset, and the scan resumes just after the pattern. Within one
        /// window hits do not overlap, e.g. "aa" in "aaaa" gives offsets 0 and 2, not 1. Reaching
        /// 1000 hits returns at once and leaves the rest of the file unsearched.
        /// </summary>
        private void findAllBinaryPatterns(string sFileSpec, byte[] binaryPattern, byte[] Mask,
             bool caseSensistive, HexOrTextViewMode ViewMode, TextEncoding Encoding, Int64 StartAddress)
        {
            List<Int64> Positions = new List<Int64>();

            Int64 BytesRead = 0;
            WinApiFile file = null;
            try
            {
                // Opened for reading only; the finally block closes it on every exit, including
                // the early return at 1000 hits.
                file = new WinApiFile(sFileSpec, PInvoke.EFileAccess.GENERIC_READ);

                Int64 position = StartAddress;

                // Pattern length in bytes: the minimum read that keeps the loop going and the
                // basis for the overlap between windows.
                int myCount = binaryPattern.Length;
                int BytesRd = 0;
                Int64 localPositionContainer = StartAddress;
                // Bytes are compared exactly, or through the mask, when the search is
                // case-sensitive or the view is HEX or BINARY; every other case compares
                // SearchForText as text, ignoring case.
                if (caseSensistive || ViewMode == HexOrTextViewMode.HEX || ViewMode == HexOrTextViewMode.BINARY)
                {
                    while ((BytesRd = file.Read(ref TmpArr, StartAddress, BufferSize)) >= myCount && !Cancel) //the flat out fastest featureless search alg
                    {
                        StartAddress += BytesRd;
                        BytesRead += BytesRd;

                        int intialFindOffset = 0;
                        int mLocalPosition = 1;
                        while (mLocalPosition >= 0 && !Cancel)
                        {
                            // Raised before every isMatch call, with no throttling.
                            if (SearchProgress != null)
                            {
                                SearchProgressEventArgs spe = new SearchProgressEventArgs(BytesRead, Positions.Count);
                                SearchProgress(spe);
                            }
                            
                            if (Mask != null)
                            {
                                mLocalPosition = isMatch(TmpArr, intialFindOffset, BytesRd, binaryPattern, Mask);
                            }
                            else
                            {
                                mLocalPosition = isMatch(TmpArr, intialFindOffset, BytesRd, binaryPattern);
                            }
                            if (mLocalPosition >= 0)
                            {
                                // TmpArr offsets are relative to the window, so adding the
                                // window's file offset gives the absolute address.
                                Positions.Add(localPositionContainer + mLocalPosition);  //note and show the position of the pattern

                                if (Positions.Count >= 1000) //return after every 1000 hits, only up to 1000 hits per thread
                                {
                                    this.foundPositions = Positions;
                                    return;
                                }
                                // Skips past the whole hit so the same bytes cannot start another
                                // hit in this window.
                                intialFindOffset = mLocalPosition + binaryPattern.Length;
                            }
                            else
                            {
                                // No further hit in this window: back the next read up by myCount
                                // - 1 bytes. Example: a window read at 0 with a 4-byte pattern
                                // leaves StartAddress at 2097152, moved back to 2097149, so the
                                // last 3 bytes are read again and a match starting there is found
                                // whole. At the end of the file no back-up happens, and the next
                                // short read ends the loop.
                                if (StartAddress < file.Size && file.Size > 0)
                                {
                                    BytesRead += -myCount + 1;
                                    StartAddress += -myCount + 1;
                                }
                                position += BufferSize - myCount + 1;
                                break;
                            }
                        }
                        if (SearchProgress != null)
                        {
                            SearchProgressEventArgs spe = new SearchProgressEventArgs(BytesRead, Positions.Count);
                            SearchProgress(spe);
                        }

                        // The next window's file offset equals the adjusted read position.
                        localPositionContainer = StartAddress;
                    }
                }
                else
                {
                    while ((BytesRd = file.Read(ref TmpArr, StartAddress, BufferSize)) >= myCount && !Cancel)
                    {
                        StartAddress += BytesRd;
                        BytesRead += BytesRd;

                        int intialFindOffset = 0;
                        int mLocalPosition = 1;
                        while (mLocalPosition >= 0 && !Cancel)
                        {
                            if (SearchProgress != null)
                            {
                                SearchProgressEventArgs spe = new SearchProgressEventArgs(BytesRead, Positions.Count);
                                SearchProgress(spe);
                            }

                            // Here intialFindOffset is a character index into the decoded window,
                            // while the returned hit is a byte offset.
                            mLocalPosition = isMatchCaseInsensitive(TmpArr, intialFindOffset, BytesRd, SearchForText, Encoding);
                            if (mLocalPosition >= 0)
                            {
                                Positions.Add(localPositionContainer + mLocalPosition);  //note and show the position of the pattern

                                if (Positions.Count >= 1000) //return after every 1000 hits, only up to 1000 hits per thread
                                {
                                    this.foundPositions = Positions;
                                    return;
                                }
                                // Turns the byte offset of the hit back into a character index
                                // just past the text. Example in UTF-16: a hit at byte 20 for a
                                // 3-character text resumes at character 10 + 3 = 13. In UTF-8 the
                                // characters decoded from the bytes before the hit are counted
                                // instead.
                                if (Encoding == TextEncoding.Unicode || Encoding == TextEncoding.BigEndianUnicode)
                                    intialFindOffset = mLocalPosition / 2 + SearchForText.Length;
                                else if (Encoding == TextEncoding.UTF8)
                                    intialFindOffset = System.Text.Encoding.UTF8.GetCharCount(TmpArr, 0, mLocalPosition) + SearchForText.Length;
                                else
                                    intialFindOffset = mLocalPosition + SearchForText.Length;
                            }
                            else
                            {
                                // The back-up is myCount less one character, e.g. 4 - 1 = 3 bytes
                                // for ASCII "abcd"; the read position must still be inside the
                                // file by either Size or FileLength.
                                if ((StartAddress < file.Size && file.Size > 0) || (StartAddress < file.FileLength && file.FileLength > 0))
                                {
                                    StartAddress += -myCount + charLength(Encoding);
                                    BytesRead += -myCount + charLength(Encoding);
                                }
                                position += BufferSize - myCount + 1;
                                break;
                            }
                        }
                        if (SearchProgress != null)
                        {
                            SearchProgressEventArgs spe = new SearchProgressEventArgs(BytesRead, Positions == null ? 0 : Positions.Count);
                            SearchProgress(spe);
                        }

                        localPositionContainer = StartAddress;
                    }
                }
                this.foundPositions = Positions;
            }
            catch (Exception)
            {
                this.foundPositions = Positions;
            }
            finally
            {
                // Close the file.
                if (file != null) file.Close();
            }
        }

        /// <summary>
        /// Same search over a VeryGenericStream read at absolute offsets. An exception is caught,
        /// and the hits found so far are published.
        /// </summary>
        private void findAllBinaryPatterns(VeryGenericStream Stream, byte[] binaryPattern, byte[] Mask,
             bool caseSensistive, HexOrTextViewMode ViewMode, TextEncoding Encoding, Int64 StartAddress)
        {
            // Reads by absolute offset from the stream: localPositionContainer is the next read
            // offset, and chunkStartPosition keeps the current window's start for converting hit
            // offsets.
            List<Int64> Positions = new List<Int64>();

            Int64 BytesRead = 0;
            try
            {
                Int64 position = StartAddress;

                int myCount = binaryPattern.Length;
                int BytesRd = 0;
                Int64 localPositionContainer = StartAddress;
                if (caseSensistive || ViewMode == HexOrTextViewMode.HEX || ViewMode == HexOrTextViewMode.BINARY)
                {
                    while ((BytesRd = Stream.Read(TmpArr, localPositionContainer, BufferSize)) >= myCount && !Cancel)
                    {
                        // Taken before localPositionContainer advances, so hits in this window are
                        // measured from its real start.
                        Int64 chunkStartPosition = localPositionContainer;
                        localPositionContainer += BytesRd;
                        BytesRead += BytesRd;

                        int intialFindOffset = 0;
                        int mLocalPosition = 1;
                        while (mLocalPosition >= 0 && !Cancel)
                        {
                            if (SearchProgress != null)
                            {
                                SearchProgressEventArgs spe = new SearchProgressEventArgs(BytesRead, Positions.Count);
                                SearchProgress(spe);
                            }

                            if (Mask != null)
                            {
                                mLocalPosition = isMatch(TmpArr, intialFindOffset, BytesRd, binaryPattern, Mask);
                            }
                            else
                            {
                                mLocalPosition = isMatch(TmpArr, intialFindOffset, BytesRd, binaryPattern);
                            }
                            if (mLocalPosition >= 0)
                            {
                                // Window offset plus the window's absolute start gives the stream
                                // address of the hit.
                                Positions.Add(mLocalPosition + chunkStartPosition);  //note and show the position of the pattern

                                if (Positions.Count >= 1000) //return after every 1000 hits, only up to 1000 hits per thread
                                {
                                    this.foundPositions = Positions;
                                    return;
                                }
                                intialFindOffset = mLocalPosition + binaryPattern.Length;
                            }
                            else
                            {
                                // Same overlap as the file variant: the next read starts myCount -
                                // 1 bytes before this window's end, unless the read already
                                // reached the stream's end.
                                if (localPositionContainer < Stream.Length && Stream.Length > 0)
                                {
                                    BytesRead += -myCount + 1;
                                    localPositionContainer += -myCount + 1;
                                }
                                position += BufferSize - myCount + 1;
                                break;
                            }
                        }
                        if (SearchProgress != null)
                        {
                            SearchProgressEventArgs spe = new SearchProgressEventArgs(BytesRead, Positions.Count);
                            SearchProgress(spe);
                        }
                    }
                }
                else
                {
                    while ((BytesRd = Stream.Read(TmpArr, localPositionContainer, BufferSize)) >= myCount && !Cancel)
                    {
                        Int64 chunkStartPosition = localPositionContainer;
                        localPositionContainer += BytesRd;
                        BytesRead += BytesRd;

                        int intialFindOffset = 0;
                        int mLocalPosition = 1;
                        while (mLocalPosition >= 0 && !Cancel)
                        {
                            if (SearchProgress != null)
                            {
                                SearchProgressEventArgs spe = new SearchProgressEventArgs(BytesRead, Positions.Count);
                                SearchProgress(spe);
                            }

                            mLocalPosition = isMatchCaseInsensitive(TmpArr, intialFindOffset, BytesRd, SearchForText, Encoding);
                            if (mLocalPosition >= 0)
                            {
                                // The hit is a byte offset into the window, even though the scan
                                // position is counted in characters.
                                Positions.Add(mLocalPosition + chunkStartPosition);  //note and show the position of the pattern

                                if (Positions.Count >= 1000) //return after every 1000 hits, only up to 1000 hits per thread
                                {
                                    this.foundPositions = Positions;
                                    return;
                                }
                                if (Encoding == TextEncoding.Unicode || Encoding == TextEncoding.BigEndianUnicode)
                                    intialFindOffset = mLocalPosition / 2 + SearchForText.Length;
                                else if (Encoding == TextEncoding.UTF8)
                                    intialFindOffset = System.Text.Encoding.UTF8.GetCharCount(TmpArr, 0, mLocalPosition) + SearchForText.Length;
                                else
                                    intialFindOffset = mLocalPosition + SearchForText.Length;
                            }
                            else
                            {
                                // The back-up happens when the read position is still inside the
                                // stream by either Size or Length.
                                if ((localPositionContainer < Stream.Size && Stream.Size > 0) ||
                                    (localPositionContainer < Stream.Length && Stream.Length > 0))
                                {
                                    localPositionContainer += -myCount + charLength(Encoding);
                                    BytesRead += -myCount + charLength(Encoding);
                                }
                                break;
                            }
                        }
                        if (SearchProgress != null)
                        {
                            SearchProgressEventArgs spe = new SearchProgressEventArgs(BytesRead, Positions == null ? 0 : Positions.Count);
                            SearchProgress(spe);
                        }
                    }
                }
                this.foundPositions = Positions;
            }
            catch (Exception)
            {
                this.foundPositions = Positions;
            }
        }

        #endregion

        #region DoesFileContainsBinaryPattern
        /// <summary>
        /// Returns the absolute address of the first hit at or after StartPosition, or -1.
        /// StartPosition walks ahead window by window, and localPositionContainer keeps the address
        /// of TmpArr[0] for the current window. Each window is scanned from offset 0, and the first
        /// hit returns at once.
        /// </summary>
        private Int64 doesFileContainsBinaryPattern(VeryGenericStream stream ,Int64 StartPosition, byte[] binaryPattern, byte[] Mask, bool caseSensistive, HexOrTextViewMode ViewMode, TextEncoding Encoding)
        {
            try
            {
                #region Featureless Search

                int myCount = binaryPattern.Length;
                int byteLength = 0;
                Int64 localPositionContainer = StartPosition;

                if (caseSensistive || ViewMode == HexOrTextViewMode.HEX || ViewMode == HexOrTextViewMode.BINARY)
                {
                    while ((byteLength = stream.Read(TmpArr, StartPosition, BufferSize)) >= myCount && !Cancel)  //the flat out fastest featureless search alg
                    {
                        StartPosition += byteLength;
                        // Keeps the scanned length within TmpArr even if a read reports more than
                        // the buffer holds.
                        byteLength = Math.Min(byteLength, BufferSize);
                        int LocalPosition = 0;
                        if (Mask == null)
                        {
                            LocalPosition = isMatch(TmpArr, byteLength, binaryPattern);
                        }
                        else
                        {
                            LocalPosition = isMatch(TmpArr, byteLength, binaryPattern, Mask);
                        }

                        if (LocalPosition >= 0)
                        {
                            return localPositionContainer + LocalPosition;
                        }

                        // Overlap for the next window: e.g. with a 6-byte pattern a window
                        // covering 0 to 2097151 makes the next read start at 2097147.
                        if (StartPosition < stream.Length && stream.Length > 0)
                        {
                            StartPosition += -myCount + 1;
                        }

                        // Throttled to one report per 300 ms.
                        OnSearchInProgress(StartPosition, 0);
                        localPositionContainer = StartPosition;
                    }
                }
                else
                {
                    while ((byteLength = stream.Read(TmpArr, StartPosition, BufferSize)) >= myCount && !Cancel)  //the flat out fastest featureless search alg
                    {
                        StartPosition += byteLength;
                        byteLength = Math.Min(byteLength, BufferSize);
                        // Case-insensitive text search of the whole window from character 0; the
                        // result is already a byte offset.
                        int itemPosInArr = isMatchCaseInsensitive(TmpArr, 0, byteLength, SearchForText, Encoding);
                        if (itemPosInArr >= 0)
                        {
                            return localPositionContainer + itemPosInArr;
                        }
                        if (StartPosition < stream.Length && stream.Length > 0)
                        {
                            StartPosition += -myCount + charLength(Encoding);
                        }
                        OnSearchInProgress(StartPosition, 0);
                        // Besides the throttled report, the text path also raises SearchProgress
                        // on every window, giving the stream address in BytesSearched.
                        if (SearchProgress != null )
                        {
                            SearchProgressEventArgs spe = new SearchProgressEventArgs(StartPosition, 0);
                            SearchProgress(spe);
                        }
                        localPositionContainer = StartPosition;
                    }
                }
                #endregion
                return -1;
            }
            catch (Exception)
            {
                // Any exception, e.g. from a read or an index past the buffer, ends the search
                // with the same -1 as not found.
                return -1;
            }
        }
        /// <summary>
        /// Same search over a MemoryMappedStream; FindInStream uses this overload.
        /// </summary>
        private Int64 doesFileContainsBinaryPattern(MemoryMappedFiles.MemoryMappedStream stream, Int64 StartPosition, byte[] binaryPattern, byte[] Mask, bool caseSensistive, HexOrTextViewMode ViewMode, TextEncoding Encoding)
        {
            try
            {
                #region Featureless Search

                int myCount = binaryPattern.Length;
                int byteLength = 0;
                Int64 localPositionContainer = StartPosition;

                if (caseSensistive || ViewMode == HexOrTextViewMode.HEX || ViewMode == HexOrTextViewMode.BINARY)
                {
                    while ((byteLength = stream.Read(TmpArr, StartPosition, BufferSize)) >= myCount && !Cancel)  //the flat out fastest featureless search alg
                    {
                        StartPosition += byteLength;
                        byteLength = Math.Min(byteLength, BufferSize);
                        int LocalPosition = 0;
                        if (Mask == null)
                        {
                            LocalPosition = isMatch(TmpArr, byteLength, binaryPattern);
                        }
                        else
                        {
                            LocalPosition = isMatch(TmpArr, byteLength, binaryPattern, Mask);
                        }

                        if (LocalPosition >= 0)
                        {
                            return localPositionContainer + LocalPosition;
                        }

                        if (StartPosition < stream.Length && stream.Length > 0)
                        {
                            StartPosition += -myCount + 1;
                        }

                        OnSearchInProgress(StartPosition, 0);
                        localPositionContainer = StartPosition;
                    }
                }
                else
                {
                    while ((byteLength = stream.Read(TmpArr, StartPosition, BufferSize)) >= myCount && !Cancel)  //the flat out fastest featureless search alg
                    {
                        StartPosition += byteLength;
                        byteLength = Math.Min(byteLength, BufferSize);
                        int itemPosInArr = isMatchCaseInsensitive(TmpArr, 0, byteLength, SearchForText, Encoding);
                        if (itemPosInArr >= 0)
                        {
                            return localPositionContainer + itemPosInArr;
                        }
                        if (StartPosition < stream.Length && stream.Length > 0)
                        {
                            StartPosition += -myCount + charLength(Encoding);
                        }
                        OnSearchInProgress(StartPosition, 0);
                        if (SearchProgress != null)
                        {
                            SearchProgressEventArgs spe = new SearchProgressEventArgs(StartPosition, 0);
                            SearchProgress(spe);
                        }
                        localPositionContainer = StartPosition;
                    }
                }
                #endregion
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Same single search over a file opened by path through WinApiFile, which the finally
        /// block closes. Each window reports progress without throttling, giving the read position
        /// after the overlap step.
        /// </summary>
        private Int64 doesFileContainsBinaryPattern(string sFileSpec, Int64 StartPosition, byte[] binaryPattern, byte[] Mask, bool caseSensistive, HexOrTextViewMode ViewMode, TextEncoding Encoding)
        {
            WinApiFile file = null;
            try
            {
                file = new WinApiFile(sFileSpec, PInvoke.EFileAccess.GENERIC_READ);

                Int64 bytesRead = 0;

                #region Featureless Search

                int myCount = binaryPattern.Length;

                int finalArrLength = 0;
                Int64 positionContainer = StartPosition;

                if (caseSensistive || ViewMode == HexOrTextViewMode.HEX || ViewMode == HexOrTextViewMode.BINARY)
                {
                    while ((finalArrLength = file.Read(ref TmpArr, StartPosition, BufferSize)) >= myCount && !Cancel)  //the flat out fastest featureless search alg
                    {
                        StartPosition += finalArrLength;
                        finalArrLength = Math.Min(finalArrLength, BufferSize);
                        int mLocalPosition = 0;
                        if (Mask == null)
                        {
                            mLocalPosition = isMatch(TmpArr, finalArrLength, binaryPattern);
                        }
                        else
                        {
                            mLocalPosition = isMatch(TmpArr, finalArrLength, binaryPattern, Mask);
                        }

                        if (mLocalPosition >= 0)
                        {
                            return positionContainer + mLocalPosition;
                        }

                        // Backs up by myCount - 1 only while the read position is still inside the
                        // file, so the last short read can end the loop.
                        if (StartPosition < file.Size && file.Size > 0)
                        {
                            StartPosition += -myCount + 1;
                        }
                        bytesRead += BufferSize - myCount + 1;
                        if (SearchProgress != null)
                        {
                            SearchProgressEventArgs spe = new SearchProgressEventArgs(StartPosition, 0);
                            SearchProgress(spe);
                        }
                        positionContainer = StartPosition;
                    }
                }
                else
                {
                    while ((finalArrLength = file.Read(ref TmpArr, StartPosition, BufferSize)) >= myCount && !Cancel)  //the flat out fastest featureless search alg
                    {
                        StartPosition += finalArrLength;
                        finalArrLength = Math.Min(finalArrLength, BufferSize);
                        int itemPosInArr = isMatchCaseInsensitive(TmpArr, 0, finalArrLength, SearchForText, Encoding);
                        if (itemPosInArr >= 0)
                        {
                            return positionContainer + itemPosInArr;
                        }
                        if (StartPosition < file.Size && file.Size > 0)
                        {
                            StartPosition += -myCount + charLength(Encoding);
                        }
                        bytesRead += BufferSize - myCount + 1;
                        if (SearchProgress != null)
                        {
                            SearchProgressEventArgs spe = new SearchProgressEventArgs(StartPosition, 0);
                            SearchProgress(spe);
                        }
                        positionContainer = StartPosition;
                    }
                }
                #endregion
                return -1;
            }
            catch (Exception)
            {
                //Could not read file
                return -1;
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
        }
        #endregion

        #region IsMatch

        /// <summary>
        /// Brute force search: IsMatch(byte[] arr, int arrLength, byte[] pattern)
        /// 
        /// However, I'm pretty sure that there are faster search algorithms then O(m):
        /// --> have a look at the FindInHugeFile, and their algorithm look for the next array of bytes
        /// </summary>
        /// <param name="arr">The array to search for the pattern of bytes in</param>
        /// <param name="arrLength">The length that will be searched before the function returns w/o result</param>
        /// <returns>Returns -1 if the pattern has not been found in the array, or returns the offset where it has been found</returns>
        public static int isMatch(byte[] arr, int arrLength, byte[] pattern)
        {
            // Searches from offset 0 of arr.
            return isMatch(arr, 0, arrLength, pattern);
        }

        public static int isMatch(byte[] arr, int arrLength, byte[] pattern, byte[] Mask)
        {
            return isMatch(arr, 0, arrLength, pattern, Mask);
        }

        /// <summary>
        /// Brute force search: IsMatch(byte[] arr, int startPos, int arrLength, byte[] pattern)
        /// 
        /// However, I'm pretty sure that there are faster search algorithms then O(m):
        /// --> have a look at the FindInHugeFile, and their algorithm look for the next array of bytes
        /// </summary>
        /// <param name="arr">The array to search for the pattern of bytes in</param>
        /// <param name="arrLength">The length that will be searched before the function returns w/o result</param>
        /// <param name="startPos">The array position at which the search will start</param>
        /// <returns>Returns -1 if the pattern has not been found in the array, or returns the offset where it has been found</returns>
        public static int isMatch(byte[] arr, int startPos, int arrLength, byte[] pattern)
        {
            //pre-compute search pattern length, prevents it from being called over and over
            int max = arrLength - pattern.Length;
            //loop through, but stop loop when end of file is reached
            //likewise, stop loop when we reach search pattern length from end of file,
            //no need to go any further
            int matchResult;
            // Example: with arrLength 10 and a 3-byte pattern, max is 7, so start offsets 0 to 7
            // are tried and the pattern never runs past arrLength. An empty pattern matches at the
            // first offset tried.
            while (startPos <= max)
            {
                // isMatchAt returns 0 on a mismatch, so each miss moves the start by one byte.
                matchResult = isMatchAt(arr, startPos, pattern);
                if (matchResult < 0)
                {
                    // Undoes isMatchAt's encoding: a match at 5 comes back as -6, and -(-6) - 1 =
                    // 5.
                    return -matchResult - 1;
                }
                else
                {
                    //otherwise, start just after startPosition (by array size)
                    startPos += matchResult + 1;
                }
            } //end while
            return -1;
        }

        /// <summary>
        /// Same scan with a mask; the mask is indexed alongside the pattern, so it must be at least
        /// as long.
        /// </summary>
        public static int isMatch(byte[] arr, int startPos, int arrLength, byte[] pattern, byte[] mask)
        {
            //pre-compute search pattern length, prevents it from being called over and over
            int max = arrLength - pattern.Length;
            //loop through, but stop loop when end of file is reached
            //likewise, stop loop when we reach search pattern length from end of file,
            //no need to go any further
            int matchResult;
            while (startPos <= max)
            {
                matchResult = isMatchAt(arr, startPos, pattern, mask);
                if (matchResult < 0)
                {
                    return -matchResult - 1;
                }
                else
                {
                    //otherwise, start just after startPosition (by array size)
                    startPos += matchResult + 1;
                }
            } //end while
            return -1;
        }

        /// <summary>
        /// Reports a match as -(startPos + 1) rather than startPos, so a match at offset 0
        /// (returned as -1) stays distinct from the 0 that means mismatch.
        /// </summary>
        private static int isMatchAt(byte[] arr, int startPos, byte[] pattern)
        {
            for (int i = 0; i < pattern.Length; i++)
            {
                //compare each value in arr to pattern
                if (arr[i + startPos] != pattern[i])
                {
                    return 0;
                }
            }
            //at this point, the full needle has been found
            return -startPos - 1; //must be negative
        }
        /// <summary>
        /// Compares each data byte ANDed with its mask byte against the pattern byte, so a pattern
        /// byte with bits outside its mask can never match. Example: mask 0xF0 with pattern 0x40
        /// matches any byte from 0x40 to 0x4F.
        /// </summary>
        private static int isMatchAt(byte[] arr, int startPos, byte[] pattern, byte[] Mask)
        {
            for (int i = 0; i < pattern.Length; i++)
            {
                //compare each value in arr to pattern
                if ((arr[i + startPos] & Mask[i]) != pattern[i])
                {
                    return 0;
                }
            }
            //at this point, the full needle has been found
            return -startPos - 1; //must be negative
        }
        #endregion

        #region isMatchCaseInsensitive
        /// <summary>
        /// Decodes the bytes from index 0 to arrLength on every call, whatever StartPosition is;
        /// StartPosition is a character index into that decoded text. Returns the byte offset of
        /// the first hit at or after it, or -1.
        /// </summary>
        public static int isMatchCaseInsensitive(byte[] arr, int StartPosition, int arrLength, string stringToSearchFor, TextEncoding Encoding)
        {
            string s = "";
            switch (Encoding)
            {
                case TextEncoding.ASCII:
                    s = System.Text.Encoding.ASCII.GetString(arr, 0, arrLength);
                    break;
                case TextEncoding.BigEndianUnicode:
                    s = System.Text.Encoding.BigEndianUnicode.GetString(arr, 0, arrLength);
                    break;
                case TextEncoding.Unicode:
                    s = System.Text.Encoding.Unicode.GetString(arr, 0, arrLength);
                    break;
                case TextEncoding.UTF8:
                    s = System.Text.Encoding.UTF8.GetString(arr, 0, arrLength);
                    break;
            }

            // OrdinalIgnoreCase compares characters by their invariant upper-case forms with no
            // culture rules, so letters like German ß are not expanded.
            int postition = s.IndexOf(stringToSearchFor, StartPosition, StringComparison.OrdinalIgnoreCase);
            // UTF-16 uses two bytes per character, so a character index is doubled into a byte
            // offset, e.g. character 10 becomes byte 20. In UTF-8 a character takes one to four
            // bytes and an invalid byte sequence decodes to one replacement character, so the
            // byte offset is the count of bytes that decode to the characters before the hit. For
            // ASCII the character index is already the byte offset.
            if (Encoding == TextEncoding.BigEndianUnicode || Encoding == TextEncoding.Unicode)
            {
                // Only a real hit is doubled, so -1 stays -1.
                if (postition != -1)
                {
                    //Only good when reading the entire file because we are at pos 0
                    postition *= 2;
                }
            }
            else if (Encoding == TextEncoding.UTF8 && postition > 0)
            {
                int charsUsed;
                bool completed;
                // The output buffer has room for exactly postition characters, so the decoder
                // stops after them, and its bytesUsed result is written back into postition as the
                // byte offset.
                System.Text.Encoding.UTF8.GetDecoder().Convert(arr, 0, arrLength, new char[postition], 0, postition, false, out postition, out charsUsed, out completed);
            }
            return postition;
        }
        /// <summary>
        /// Searches the decoded window from character 0.
        /// </summary>
        public static int isMatchCaseInsensitive(byte[] arr, int arrLength, string stringToSearchFor, TextEncoding Encoding)
        {
            return isMatchCaseInsensitive(arr, 0, arrLength, stringToSearchFor, Encoding);
        }
        #endregion
        #endregion
    }
}
