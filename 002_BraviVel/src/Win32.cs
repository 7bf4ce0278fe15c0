using System;
using System.Drawing;

namespace BraviVel
{
    /// <summary>
    /// Icons and descriptions of folders and file types, as the registry's classes root gives
    /// them.
    /// </summary>
    public class Win32
    {
        /// <summary>
        /// The small icon of the "Folder" type, or null where it has none.
        /// </summary>
        public static Icon FolderSmallIcon
        {
            get { return Extract(RegisteredFileType.ReadDefault(@"Folder\DefaultIcon")); }
        }

        /// <summary>
        /// The small icon of the type registered for the extension (".txt"), or null.
        /// </summary>
        public static Icon getIconByType(string fileType)
        {
            return Extract(RegisteredFileType.GetIconPath(fileType));
        }

        /// <summary>
        /// The description of the type registered for the extension, or the extension's plain
        /// description ("TXT File") where there is none.
        /// </summary>
        public static string GetFileTypeDesc(string fileType)
        {
            string progId = RegisteredFileType.ReadDefault(fileType);
            string desc = string.IsNullOrEmpty(progId) ? null : RegisteredFileType.ReadDefault(progId);
            if (string.IsNullOrEmpty(desc))
            {
                desc = fileType.TrimStart('.').ToUpper() + " File";
            }
            return desc;
        }

        private static Icon Extract(string iconPath)
        {
            if (string.IsNullOrEmpty(iconPath))
            {
                return null;
            }
            try
            {
                return RegisteredFileType.ExtractIconFromFile(iconPath, false);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return null;
            }
        }
    }
}
