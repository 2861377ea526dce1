using System;
using System.IO;

using MemoryMappedFiles;
using PInvoke;
using Win32;


namespace SyveNor
{
    /// <summary>
    /// Wraps one read-only source at a time: a memory-mapped file, or a drive or volume path opened
    /// through WinApiFile.
    /// </summary>
    class VeryGenericStream
    {
        private const string PHYSICAL_DRIVE_SIG = @"\\.\";
        private const string VOLUME_SIG = @"\\?\";

        private WinApiFile wapiFile;
        private MemoryMappedStream mms;

        public VeryGenericStream()
        {
        }

        public int Read(byte[] dataRow, long Offset, int chunkSize)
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

        public int Read(ref byte[] dataRow, long Offset)
        {
            if (mms != null)
                return mms.Read(dataRow, Offset);
            else if (wapiFile != null)
                return wapiFile.Read(ref dataRow, Offset);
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

        public long Length
        {
            get
            {
                return this.Size;
            }
        }

        public bool LoadFromFile(string FileSpec, long FileSize)
        {
            // Paths with a device prefix go straight to WinApiFile and report success without
            // checking the open.
            if (FileSpec.StartsWith(PHYSICAL_DRIVE_SIG) || FileSpec.StartsWith(VOLUME_SIG))
            {
                wapiFile = new WinApiFile(FileSpec, EFileAccess.GenericRead);
                return true;
            }
            else
            {
                // The mapped stream is reused across loads rather than recreated.
                if (mms == null)
                    mms = new MemoryMappedStream();
                return mms.LoadFromFile(FileSpec, FileSize);
            }
        }

        public long Size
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

        public void Close()
        {
            if (mms != null)
                mms.Close();
            if (wapiFile != null)
                wapiFile.Close();
            // Both fields are cleared so later reads, Size and LastError fall back to their empty
            // results.
            mms = null;
            wapiFile = null;
        }

    }
}
