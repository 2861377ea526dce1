using System;

using MemoryMappedFiles;
using PInvoke;
using Win32;


namespace SyveNor
{
    /// <summary>
    /// Wraps one read-only source at a time: a memory-mapped file, or a drive or volume path opened
    /// through WinApiFile. Edits are kept in memory in an EditInfo, with their undo history; the
    /// source is never written. Reads and edits may come from several threads.
    /// </summary>
    public class VeryGenericStream : OffsetStream
    {
        private const string PHYSICAL_DRIVE_SIG = @"\\.\";
        private const string VOLUME_SIG = @"\\?\";

        private WinApiFile wapiFile;
        private MemoryMappedStream mms;
        private EditInfo m_EditInfo;
        private EFileAccess m_DesiredAccess;
        private readonly object m_Lock = new object();

        public VeryGenericStream()
        {
        }

        /// <summary>
        /// Raised after an edit, an undo or a redo.
        /// </summary>
        public event Action<HistoryChangedEventArgs> HistoryChanged;

        /// <summary>
        /// Reads the edited data at an absolute offset. Returns the number of bytes read.
        /// </summary>
        public override int Read(byte[] dataRow, long Offset, int chunkSize)
        {
            return read(dataRow, Offset, chunkSize, null);
        }

        public int Read(ref byte[] dataRow, long Offset)
        {
            return read(dataRow, Offset, dataRow.Length, null);
        }

        /// <summary>
        /// Fills dataRow from Offset and tells for each byte whether it is unchanged, overwritten
        /// or inserted.
        /// </summary>
        public int Read(ref byte[] dataRow, long Offset, out ByteType[] Types)
        {
            Types = new ByteType[dataRow.Length];
            return read(dataRow, Offset, dataRow.Length, Types);
        }

        private int read(byte[] dataRow, long Offset, int chunkSize, ByteType[] Types)
        {
            lock (m_Lock)
            {
                return m_EditInfo == null ? 0 : m_EditInfo.Read(Offset, dataRow, chunkSize, Types);
            }
        }

        /// <summary>
        /// Reads the source as it is on disk.
        /// </summary>
        private int readSource(byte[] dataRow, long Offset, int chunkSize)
        {
            // The mapped file wins if both sources are set; with neither loaded, reads return 0
            // bytes.
            if (mms != null)
                return mms.Read(dataRow, Offset, chunkSize);
            else if (wapiFile != null)
                return wapiFile.Read(ref dataRow, Offset, chunkSize);
            else
                return 0;
        }

        public string LastError
        {
            get
            {
                // Drive and volume sources report no error text here, only the mapped file does.
                if (mms != null)
                    return mms.LastError;
                else
                    return "";
            }
        }

        public override long Length
        {
            get
            {
                return this.Size;
            }
        }

        /// <summary>
        /// Opens FileSpec and starts an empty edit history. ShareMode (FILE_SHARE_* bits) is not
        /// used: the source is always opened read-only and shared. DesiredAccess with
        /// GENERIC_WRITE allows edits (CanWrite); they stay in memory.
        /// </summary>
        public bool LoadFromFile(string FileSpec, int ShareMode, long FileSize, EFileAccess DesiredAccess)
        {
            bool loaded;
            // Paths with a device prefix go straight to WinApiFile and report success without
            // checking the open; a file loaded before is closed, as the mapped file wins.
            if (FileSpec.StartsWith(PHYSICAL_DRIVE_SIG) || FileSpec.StartsWith(VOLUME_SIG))
            {
                if (wapiFile != null)
                    wapiFile.Close();
                wapiFile = new WinApiFile(FileSpec, EFileAccess.GENERIC_READ);
                if (mms != null)
                    mms.Close();
                mms = null;
                loaded = true;
            }
            else
            {
                // The mapped stream is reused across loads rather than recreated.
                if (mms == null)
                    mms = new MemoryMappedStream();
                loaded = mms.LoadFromFile(FileSpec, FileSize);
            }
            lock (m_Lock)
            {
                m_DesiredAccess = DesiredAccess;
                m_EditInfo = loaded ? new EditInfo(readSource, SourceSize) : null;
            }
            return loaded;
        }

        /// <summary>
        /// Size of the data with the edits applied.
        /// </summary>
        public long Size
        {
            get
            {
                lock (m_Lock)
                {
                    return m_EditInfo == null ? 0 : m_EditInfo.Length;
                }
            }
        }

        private long SourceSize
        {
            get
            {
                // Returns 0 when nothing is loaded, so callers see an empty source.
                if (mms != null)
                    return mms.Size;
                else if (wapiFile != null)
                    return wapiFile.Size;
                else
                    return 0;
            }
        }

        public MemoryMappedStream Stream
        {
            get
            {
                return mms;
            }
        }

        public override void Close()
        {
            if (mms != null)
                mms.Close();
            if (wapiFile != null)
                wapiFile.Close();
            // The fields are cleared so later reads, Size and LastError fall back to their empty
            // results.
            mms = null;
            wapiFile = null;
            m_EditInfo = null;
        }

        #region Edits

        public override bool CanWrite
        {
            get { return m_EditInfo != null && (m_DesiredAccess & EFileAccess.GENERIC_WRITE) != 0; }
        }

        /// <summary>
        /// Inserts Bytes, repeated Count times, at Address; the data after it moves up.
        /// </summary>
        public void InsertValue(long Address, byte[] Bytes, int Count, string Description)
        {
            var data = new byte[Bytes.Length * Count];
            for (int i = 0; i < Count; i++)
            {
                Bytes.CopyTo(data, i * Bytes.Length);
            }
            edit(EditAction.Insert, Address, data.Length, data);
        }

        /// <summary>
        /// Overwrites the data at Address with Bytes; the part past the end is dropped, so the
        /// length stays.
        /// </summary>
        public void ReplaceValue(long Address, byte[] Bytes, string Description)
        {
            var data = new byte[Math.Max(0, Math.Min(Bytes.Length, Size - Address))];
            Array.Copy(Bytes, data, data.Length);
            edit(EditAction.Replace, Address, data.Length, data);
        }

        /// <summary>
        /// Removes Count bytes at Address (fewer at the end); the data after them moves down.
        /// </summary>
        public void DeleteValue(long Address, long Count, string Description)
        {
            edit(EditAction.Delete, Address, Math.Min(Count, Size - Address), null);
        }

        private void edit(EditAction Action, long Address, long Length, byte[] NewValues)
        {
            if (Length <= 0) return;
            lock (m_Lock)
            {
                m_EditInfo.Add(new EditActionItem
                {
                    TimeStamp = DateTime.Now,
                    EditAction = Action,
                    StartAddress = Address,
                    lendth = Length,
                    NewValues = NewValues
                });
            }
            OnHistoryChanged();
        }

        /// <summary>
        /// Undoes the last edit or redoes the last undone one, as e asks, and sets
        /// e.ActionItem to it. Nothing happens when there is none.
        /// </summary>
        public void UndoRedo(UndoRedoRequestEventArgs e)
        {
            EditActionItem item = default(EditActionItem);
            bool done;
            lock (m_Lock)
            {
                done = m_EditInfo != null && m_EditInfo.UndoRedo(e.Undo, out item);
            }
            e.ActionItem = item;
            if (done) OnHistoryChanged();
        }

        private void OnHistoryChanged()
        {
            if (HistoryChanged != null)
            {
                HistoryChanged(new HistoryChangedEventArgs());
            }
        }

        #endregion

        public override bool CanRead { get { return m_EditInfo != null; } }

    }
}
