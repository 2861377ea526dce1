/*
 * Plain public-field record of a path, entry type, stream list and serial number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace SyveNor
{
    public class ADSInfoForDosplay
    {
        public string Path;
        public EntryType Type;
        /// <summary>
        /// Null until assigned, so check before iterating.
        /// </summary>
        public System.Collections.Generic.List<StreamInfo> StreamInfoList = null;
        public int SerialNumber = 0;

    }
}
