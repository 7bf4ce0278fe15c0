using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace BraviVel
{
    /// <summary>
    /// Reads the file types registered under the registry's classes root.
    /// </summary>
    public class RegisteredFileType
    {
        /// <summary>
        /// Maps each registered extension (".txt") to its type's DefaultIcon entry, a file with
        /// an optional ",index". Extensions whose type has no icon are left out.
        /// </summary>
        public static Hashtable GetFileTypeAndIcon()
        {
            Hashtable iconsInfo = new Hashtable();
            foreach (string name in Registry.ClassesRoot.GetSubKeyNames())
            {
                if (name.StartsWith("."))
                {
                    string iconPath = GetIconPath(name);
                    if (!string.IsNullOrEmpty(iconPath))
                    {
                        iconsInfo[name] = iconPath;
                    }
                }
            }
            return iconsInfo;
        }

        /// <summary>
        /// Loads the icon that an entry such as "file.ico" or "file.exe,0" names, 32 pixels wide
        /// when isLarge and 16 otherwise.
        /// </summary>
        public static Icon ExtractIconFromFile(string iconPath, bool isLarge)
        {
            string file = iconPath;
            int comma = iconPath.LastIndexOf(',');
            if (comma > 0)
            {
                file = iconPath.Substring(0, comma);
            }
            file = Environment.ExpandEnvironmentVariables(file.Trim().Trim('"'));
            int size = isLarge ? 32 : 16;
            if (file.EndsWith(".ico", StringComparison.OrdinalIgnoreCase))
            {
                return new Icon(file, size, size);
            }
            Icon icon = Icon.ExtractAssociatedIcon(file);
            return icon == null ? null : new Icon(icon, size, size);
        }

        /// <summary>
        /// The DefaultIcon entry of the type registered for the extension, or null.
        /// </summary>
        internal static string GetIconPath(string fileType)
        {
            string progId = ReadDefault(fileType);
            return string.IsNullOrEmpty(progId) ? null : ReadDefault(progId + @"\DefaultIcon");
        }

        /// <summary>
        /// The default value of a key under the classes root, or null.
        /// </summary>
        internal static string ReadDefault(string keyName)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
            {
                return key == null ? null : key.GetValue("") as string;
            }
        }
    }
}
