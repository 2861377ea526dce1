using System;
using System.IO;

namespace PInvoke
{
    /// <summary>
    /// Access rights asked for when a file or device is opened, with the Win32 values.
    /// </summary>
    [Flags]
    public enum EFileAccess : uint
    {
        GENERIC_READ = 0x80000000,
        GENERIC_WRITE = 0x40000000
    }
}

namespace Win32
{
    /// <summary>
    /// A file, drive (\\.\PhysicalDriveN) or volume (\\?\Volume{...}) opened by its path and
    /// read at absolute offsets. Reads from several threads are serialised.
    /// </summary>
    public class WinApiFile
    {
        private FileStream m_File;

        public WinApiFile(string FileSpec, PInvoke.EFileAccess Access)
        {
            var access = (Access & PInvoke.EFileAccess.GENERIC_WRITE) != 0 ? FileAccess.ReadWrite : FileAccess.Read;
            m_File = new FileStream(FileSpec, FileMode.Open, access, FileShare.ReadWrite);
        }

        /// <summary>
        /// The length the file system reports. It is 0 for some devices.
        /// </summary>
        public long FileLength
        {
            get { lock (m_File) { return m_File.Length; } }
        }

        /// <summary>
        /// The readable size, found by seeking to the end, which also works for devices.
        /// </summary>
        public long Size
        {
            get { lock (m_File) { return m_File.Seek(0, SeekOrigin.End); } }
        }

        /// <summary>
        /// Reads up to Count bytes at Offset into Buffer from index 0. Returns the number read,
        /// fewer than Count at the end.
        /// </summary>
        public int Read(ref byte[] Buffer, long Offset, int Count)
        {
            lock (m_File)
            {
                m_File.Seek(Offset, SeekOrigin.Begin);
                int total = 0, n;
                while (total < Count && (n = m_File.Read(Buffer, total, Count - total)) > 0)
                {
                    total += n;
                }
                return total;
            }
        }

        public int Read(ref byte[] Buffer, long Offset)
        {
            return Read(ref Buffer, Offset, Buffer.Length);
        }

        public void Close()
        {
            m_File.Close();
        }
    }
}
