using System;
using System.Collections.Generic;
using System.Linq;

using System.Web.Script.Serialization;


using System.Collections.Concurrent;

using System.Security.Cryptography;

namespace SyveNor
{
    /// <summary>
    /// This class is used to store all the editing information for
    /// a file being edited by the CustomUserControl.
    /// 
    /// The EditInfo class has a table of all the editing actions (inserts/deletes/overwrites)
    /// done so far on the file.
    /// </summary>
    class EditInfo
    {
        #region Read data from file and consider all the changes so far.

        public byte[] Read(Int64 Address)
        {
            return null;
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

    } //EndClass
}
