using System;

namespace BraviVel
{
    /// <summary>
    /// One entry of a folder listing: a folder or a file.
    /// </summary>
    public class WebDavFile
    {
        public string Name;
        public bool isFolder;
        public long Size;
        public DateTime LastWriteTime;
    }
}
