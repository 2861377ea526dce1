using System.IO;

namespace SyveNor
{
    /// <summary>
    /// Opens a file or one of its alternate data streams ("file:stream"). Where the file system
    /// has no alternate streams the name is opened as an ordinary path.
    /// </summary>
    public static class ADS
    {
        public static FileStream CreateFileStream(string path, FileAccess access, FileMode mode, FileShare share)
        {
            return new FileStream(path, mode, access, share);
        }
    }
}
