using System;
using System.IO;

namespace BraviVel
{
    /// <summary>
    /// Moves files between the local machine and a folder.
    /// </summary>
    public class WebDavClient
    {
        /// <summary>
        /// The drive (as DriveInfo names it) that the WebDAV share is mapped to, or null while
        /// none is.
        /// </summary>
        public static string siDriveLetter;

        /// <summary>
        /// Copies each dropped file into the folder, under its own name; both read "\" as the
        /// directory separator. A file that cannot be copied (a folder, or a name already there)
        /// is traced and skipped.
        /// </summary>
        public static void ScheduleUploadDownload(string folder, Array files)
        {
            if (files == null)
            {
                return;
            }
            string target = LocalClient.ToLocalPath(folder);
            foreach (string file in files)
            {
                try
                {
                    string source = LocalClient.ToLocalPath(file);
                    File.Copy(source, Path.Combine(target, Path.GetFileName(source)));
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                }
            }
        }
    }
}
