using System;
using System.IO;

namespace BraviVel
{
    /// <summary>
    /// Lists local folders, reporting each entry through FoundProperty.
    /// </summary>
    public class LocalClient
    {
        public event FoundPropertyHandler FoundProperty;

        /// <summary>
        /// Raises FoundProperty once for each folder and then each file in the folder, by name.
        /// A folder that cannot be read is traced and lists nothing.
        /// </summary>
        public void PropFind(string folder)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(ToLocalPath(folder));
                DirectoryInfo[] folders = dir.GetDirectories();
                FileInfo[] files = dir.GetFiles();
                Array.Sort(folders, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
                Array.Sort(files, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
                foreach (DirectoryInfo sub in folders)
                {
                    Found(sub.Name, true, 0L, sub.LastWriteTime);
                }
                foreach (FileInfo file in files)
                {
                    Found(file.Name, false, file.Length, file.LastWriteTime);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        private void Found(string name, bool isFolder, long size, DateTime lastWriteTime)
        {
            WebDavFile file = new WebDavFile();
            file.Name = name;
            file.isFolder = isFolder;
            file.Size = size;
            file.LastWriteTime = lastWriteTime;
            if (FoundProperty != null)
            {
                FoundProperty(file);
            }
        }

        /// <summary>
        /// Reads "\" as the directory separator: where the system's separator is another, each
        /// "\" becomes it and doubled separators are joined, so "/\tmp\a" becomes "/tmp/a".
        /// </summary>
        internal static string ToLocalPath(string path)
        {
            if (Path.DirectorySeparatorChar == '\\')
            {
                return path;
            }
            string local = path.Replace('\\', Path.DirectorySeparatorChar);
            string doubled = new string(Path.DirectorySeparatorChar, 2);
            while (local.Contains(doubled))
            {
                local = local.Replace(doubled, Path.DirectorySeparatorChar.ToString());
            }
            return local;
        }
    }
}
