using System;
using System.Collections.Generic;

namespace SyveNor
{
    /// <summary>
    /// This class is used to store all the editing information for
    /// a file being edited by the CustomUserControl.
    /// 
    /// The EditInfo class has a table of all the editing actions (inserts/deletes/overwrites)
    /// done so far on the file.
    /// The first m_Applied actions of the log are in effect; the rest were undone and can be
    /// redone until a new edit drops them. The data is described by a list of pieces, each one
    /// a run of the file as on disk or the new bytes of an edit, and the file is never written.
    /// </summary>
    class EditInfo
    {
        #region Read data from file and consider all the changes so far.

        /// <summary>
        /// Reads up to Count bytes of the edited data at Address into Buffer from index 0, and the
        /// kind of each byte into Types when it is not null. Returns the number of bytes read.
        /// </summary>
        public int Read(Int64 Address, byte[] Buffer, int Count, ByteType[] Types)
        {
            int done = 0;
            long pieceStart = 0;
            foreach (var p in m_Pieces)
            {
                if (done == Count) break;
                long from = Address + done - pieceStart;
                if (from < p.Length)
                {
                    int n = (int)Math.Min(Count - done, p.Length - from);
                    if (p.Data != null)
                    {
                        Array.Copy(p.Data, p.Start + from, Buffer, done, n);
                    }
                    else
                    {
                        var tmp = done == 0 ? Buffer : new byte[n];
                        int read = m_ReadSource(tmp, p.Start + from, n);
                        if (tmp != Buffer) Array.Copy(tmp, 0, Buffer, done, read);
                        if (read < n) Count = done + read;
                        n = read;
                    }
                    if (Types != null)
                    {
                        for (int i = done; i < done + n; i++) Types[i] = p.Type;
                    }
                    done += n;
                }
                pieceStart += p.Length;
            }
            return done;
        }
        #endregion

        /// <summary>
        /// Insert, delete and overwrite actions for the file, in the order they were added.
        /// </summary>
        private List<EditActionItem> m_EditActionsLog = new List<EditActionItem>();
        /// <summary>
        /// Keys and values are both 64-bit file offsets.
        /// </summary>
        private Dictionary<long, long> m_DeletesAndInserts = new Dictionary<long, long>();

        private int m_Applied;
        private List<Piece> m_Pieces;
        private readonly Func<byte[], long, int, int> m_ReadSource;
        private readonly long m_SourceSize;

        /// <summary>
        /// ReadSource reads the unedited data: (buffer, offset, count) returns the bytes read.
        /// </summary>
        public EditInfo(Func<byte[], long, int, int> ReadSource, long SourceSize)
        {
            m_ReadSource = ReadSource;
            m_SourceSize = SourceSize;
            rebuild();
        }

        /// <summary>
        /// Size of the data with the edits in effect.
        /// </summary>
        public long Length
        {
            get
            {
                long length = 0;
                foreach (var p in m_Pieces) length += p.Length;
                return length;
            }
        }

        /// <summary>
        /// Logs and applies a new edit; edits that were undone can no longer be redone.
        /// </summary>
        public void Add(EditActionItem Item)
        {
            m_EditActionsLog.RemoveRange(m_Applied, m_EditActionsLog.Count - m_Applied);
            m_EditActionsLog.Add(Item);
            m_Applied++;
            apply(Item);
        }

        /// <summary>
        /// Undoes the last edit in effect, or redoes the first undone one, and returns it in Item.
        /// Returns false when there is nothing to undo or redo.
        /// </summary>
        public bool UndoRedo(bool Undo, out EditActionItem Item)
        {
            Item = default(EditActionItem);
            if (Undo ? m_Applied == 0 : m_Applied == m_EditActionsLog.Count) return false;
            if (Undo)
            {
                Item = m_EditActionsLog[--m_Applied];
                rebuild();
            }
            else
            {
                Item = m_EditActionsLog[m_Applied++];
                apply(Item);
            }
            return true;
        }

        private void rebuild()
        {
            m_Pieces = new List<Piece> { new Piece { Length = m_SourceSize, Type = ByteType.None } };
            for (int i = 0; i < m_Applied; i++) apply(m_EditActionsLog[i]);
        }

        private void apply(EditActionItem Item)
        {
            int i = split(Item.StartAddress);
            if (Item.EditAction != EditAction.Insert)
            {
                m_Pieces.RemoveRange(i, split(Item.StartAddress + Item.lendth) - i);
            }
            if (Item.EditAction != EditAction.Delete)
            {
                m_Pieces.Insert(i, new Piece
                {
                    Data = Item.NewValues,
                    Length = Item.NewValues.Length,
                    Type = Item.EditAction == EditAction.Insert ? ByteType.NewSegment : ByteType.Modified
                });
            }
        }

        /// <summary>
        /// Cuts the piece that holds Address so that a piece starts there, and returns that
        /// piece's index (the number of pieces when Address is at or past the end).
        /// </summary>
        private int split(long Address)
        {
            long start = 0;
            for (int i = 0; i < m_Pieces.Count; i++)
            {
                var p = m_Pieces[i];
                if (Address == start) return i;
                if (Address < start + p.Length)
                {
                    long k = Address - start;
                    m_Pieces.Insert(i + 1, new Piece { Start = p.Start + k, Length = p.Length - k, Data = p.Data, Type = p.Type });
                    p.Length = k;
                    return i + 1;
                }
                start += p.Length;
            }
            return m_Pieces.Count;
        }

        /// <summary>
        /// Length bytes from Start of Data, or of the file on disk when Data is null.
        /// </summary>
        private class Piece
        {
            public long Start;
            public long Length;
            public byte[] Data;
            public ByteType Type;
        }

    } //EndClass

    // <summary>
    /// Defines how edit action occured on data
    /// </summary>
    public enum EditAction
    {
        Insert,
        Delete,
        Replace
    } ;

    /// <summary>
    /// Defines how edit actions are stored in history
    /// </summary>
    struct EditActionItem
    {
        /// <summary>
        /// One history record; OldValues and NewValues hold the bytes before and after the edit at
        /// StartAddress.
        /// </summary>
        public DateTime TimeStamp;
        public EditAction EditAction;
        public long StartAddress;
        public long lendth;

        public byte[] OldValues;
        public byte[] NewValues;
    }

    /// <summary>
    /// What a byte read from VeryGenericStream is: unchanged, overwritten, or inserted.
    /// </summary>
    public enum ByteType
    {
        None,
        Modified,
        NewSegment
    }

    /// <summary>
    /// Raised by VeryGenericStream after an edit, undo or redo.
    /// </summary>
    public class HistoryChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Asks VeryGenericStream to undo the last edit (Undo true) or redo the last undone one.
    /// ActionItem is then the edit undone or redone.
    /// </summary>
    public class UndoRedoRequestEventArgs : EventArgs
    {
        public UndoRedoRequestEventArgs(bool Undo)
        {
            this.Undo = Undo;
        }

        public bool Undo { get; }

        internal EditActionItem ActionItem { get; set; }
    }
}
