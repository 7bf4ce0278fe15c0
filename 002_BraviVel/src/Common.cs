/*
 * Converts values to and from strings, and turns byte counts and speeds into readable text using
 * binary units (1 KB = 1024 bytes). It can also parse a size such as "12 KB" back into bytes,
 * replace the first match in a string, and build list rows for WebDavFile entries. When
 * GetListViewItem builds a row it reuses icons already in the ImageList and adds new ones on first
 * sight. It fills the type column through the Win32 helpers. A static table of registered file
 * types and icon paths is loaded once and read by getIconByType1.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

namespace BraviVel
{
    public class Common
    {
        /// <summary>
        /// Binary unit sizes: each constant is 1024 times the one before it. The _STANDARD set has
        /// the same values and is read only by the non-human-readable branch of FormatFileSize.
        /// </summary>
        private const long KB_SIZE = 1024L;
        private const long KB_VAL = 1024L;
        private const long MB_VAL = 1048576L;
        private const long GB_VAL = 1073741824L;
        private const long TB_VAL = 1099511627776L;
        private const long KB_SIZE_STANDARD = 1024L;
        private const long KB_VAL_STANDARD = 1024L;
        private const long MB_VAL_STANDARD = 1048576L;
        private const long GB_VAL_STANDARD = 1073741824L;
        private const long TB_VAL_STANDARD = 1099511627776L;

        /// <summary>
        /// Returns null for a null input; otherwise the runtime type's TypeConverter produces the
        /// text, so FromString with the same type can read it back.
        /// </summary>
        public static string ToString(object obj)
        {
            string strValue = null;
            if (obj != null)
            {
                TypeConverter convert = TypeDescriptor.GetConverter(obj.GetType());
                strValue = convert.ConvertToString(obj);
            }
            return strValue;
        }

        /// <summary>
        /// The converter is picked from the target type, not from the string's content, so the
        /// string must be in a form that type's converter accepts.
        /// </summary>
        public static object FromString(string str, Type type)
        {
            TypeConverter convert = TypeDescriptor.GetConverter(type);
            return convert.ConvertFromString(str);
        }

        /// <summary>
        /// NaN gives an empty string, and values below 1024 are printed unrounded. Larger values
        /// are divided by the biggest unit they reach and shown with one decimal, e.g. 1536 gives
        /// 1536/1024 = "1.5 KB/s".
        /// </summary>
        public static string FormatSpeed(double speed)
        {
            string result = string.Empty;
            if (double.IsNaN(speed))
            {
                result = string.Empty;
            }
            else if (speed < KB_VAL)
            {
                result = speed + " Bytes/s";
            }
            else if (speed < MB_VAL)
            {
                double value = speed / KB_VAL;
                result = value.ToString("N1", CultureInfo.CurrentCulture) + " KB/s";
            }
            else if (speed < GB_VAL)
            {
                double value = speed / MB_VAL;
                result = value.ToString("N1", CultureInfo.CurrentCulture) + " MB/s";
            }
            else if (speed < TB_VAL)
            {
                double value = speed / GB_VAL;
                result = value.ToString("N1", CultureInfo.CurrentCulture) + " GB/s";
            }
            else
            {
                result = (speed / TB_VAL).ToString("N1", CultureInfo.CurrentCulture) + " TB/s";
            }
            return result;
        }

        /// <summary>
        /// Same unit ladder as FormatSpeed without the NaN case and without "/s"; e.g. 3145728
        /// gives 3145728/1048576 = "3.0 MB".
        /// </summary>
        public static string FormatNumber(long fileSize)
        {
            double size = fileSize;
            string result = string.Empty;
            if (size < KB_VAL)
            {
                result = size + " Bytes";
            }
            else if (size < MB_VAL)
            {
                double value = size / KB_VAL;
                result = value.ToString("N1", CultureInfo.CurrentCulture) + " KB";
            }
            else if (size < GB_VAL)
            {
                double value = size / MB_VAL;
                result = value.ToString("N1", CultureInfo.CurrentCulture) + " MB";
            }
            else if (size < TB_VAL)
            {
                double value = size / GB_VAL;
                result = value.ToString("N1", CultureInfo.CurrentCulture) + " GB";
            }
            else
            {
                result = (size / TB_VAL).ToString("N1", CultureInfo.CurrentCulture) + " TB";
            }
            return result;
        }

        /// <summary>
        /// In human-readable mode the result never shows bytes: zero is "0 KB" and anything else
        /// below 1024 is rounded up to "1 KB", e.g. 500 gives "1 KB".
        /// </summary>
        public static string FormatFileSize(long fileSize, bool humanReadable)
        {
            double size = fileSize;
            string result = "";
            if (humanReadable)
            {
                if (fileSize == 0L)
                {
                    result = "0 KB";
                }
                else if (size < KB_SIZE)
                {
                    result = "1 KB";
                }
                else if (size < MB_VAL)
                {
                    double value = size / KB_VAL;
                    result = value.ToString("N1", CultureInfo.CurrentCulture) + " KB";
                }
                else if (size < GB_VAL)
                {
                    double value = size / MB_VAL;
                    result = value.ToString("N1", CultureInfo.CurrentCulture) + " MB";
                }
                else if (size < TB_VAL)
                {
                    double value = size / GB_VAL;
                    result = value.ToString("N1", CultureInfo.CurrentCulture) + " GB";
                }
                else
                {
                    result = (size / TB_VAL).ToString("N1", CultureInfo.CurrentCulture) + " TB";
                }
            }
            else
            {
                // Non-human-readable mode uses the "N" format without a precision, so the decimal
                // count comes from the current culture; below 1024 the unit is "bytes".
                if (size < KB_SIZE_STANDARD)
                {
                    result = string.Format(CultureInfo.CurrentCulture, "{0:N} bytes", size);
                }
                else if (size < MB_VAL_STANDARD)
                {
                    result = string.Format(CultureInfo.CurrentCulture, "{0:N} KB", size / KB_VAL_STANDARD);
                }
                else if (size < GB_VAL_STANDARD)
                {
                    result = string.Format(CultureInfo.CurrentCulture, "{0:N} MB", size / MB_VAL_STANDARD);
                }
                else if (size < TB_VAL_STANDARD)
                {
                    result = string.Format(CultureInfo.CurrentCulture, "{0:N} GB", size / GB_VAL_STANDARD);
                }
                else
                {
                    result = string.Format(CultureInfo.CurrentCulture, "{0:N} TB", size / TB_VAL_STANDARD);
                }
            }
            return result;
        }

        /// <summary>
        /// Expects an integer, one separator character and a two-letter unit, e.g. "12 KB": the
        /// unit is "KB", the number is "12", and the result is 12 * 1024 = 12288.
        /// </summary>
        public static long GetFileSizeFromHumanReadable(string humanReadable)
        {
            // Only the exact empty string short-cuts to zero; any other input goes through the
            // substring and parse steps below.
            if (humanReadable == string.Empty)
            {
                return 0L;
            }
            long multiplier = 1L;
            string unit = humanReadable.Substring(humanReadable.Length - 2);
            // Dropping three characters removes the unit and the one character in front of it.
            string number = humanReadable.Substring(0, humanReadable.Length - 3);
            long value = long.Parse(number);
            // A unit not listed here leaves the multiplier at 1, so the parsed number is returned
            // as bytes.
            switch (unit)
            {
                case "KB":
                    multiplier = KB_VAL;
                    break;
                case "MB":
                    multiplier = MB_VAL;
                    break;
                case "GB":
                    multiplier = GB_VAL;
                    break;
                case "TB":
                    multiplier = TB_VAL;
                    break;
            }
            return value * multiplier;
        }

        public static string ReplaceFirst(string data, string toBeReplaced, string replacer)
        {
            StringBuilder builder = new StringBuilder(data);
            if (data != null && toBeReplaced != null)
            {
                // IndexOf finds the first occurrence of the search text.
                int index = data.IndexOf(toBeReplaced);
                if (index >= 0)
                {
                    int end = index + toBeReplaced.Length;
                    // The Replace range ends where that first occurrence ends, so no later match
                    // lies inside it and only the first one is replaced.
                    builder.Replace(toBeReplaced, replacer, 0, end);
                }
            }
            return builder.ToString();
        }

        public static Icon getIconByType(string fileType)
        {
            return Win32.getIconByType(fileType);
        }

        /// <summary>
        /// Looks the type up in the preloaded icon table. A missing key, an empty path or any
        /// failed extraction all come back as null.
        /// </summary>
        public static Icon getIconByType1(string fileType)
        {
            try
            {
                string iconPath = iconsInfo[fileType].ToString();
                if (string.IsNullOrEmpty(iconPath))
                {
                    return null;
                }
                return RegisteredFileType.ExtractIconFromFile(iconPath, false);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Folders get a blank size column and the "folder" image key. Files get the size in
        /// human-readable form, the last write time, and a type description when the name has an
        /// extension.
        /// </summary>
        public static ListViewItem GetListViewItem(WebDavFile file, ImageList imageList)
        {
            ListViewItem item = new ListViewItem(file.Name);
            if (file.isFolder)
            {
                item.SubItems.Add("");
                item.ImageKey = "folder";
            }
            else
            {
                item.SubItems.Add(FormatFileSize(file.Size, true));
                string extension = null;
                int dotIndex = file.Name.LastIndexOf('.');
                if (dotIndex >= 0)
                {
                    // The extension keeps its dot and is lower-cased, so "A.TXT" and "b.txt" share
                    // the ".txt" image key.
                    extension = file.Name.Substring(dotIndex).ToLower();
                    if (imageList.Images.ContainsKey(extension))
                    {
                        item.ImageKey = extension;
                    }
                    else
                    {
                        // The icon is looked up only on a cache miss, and only when one is found
                        // is it added under the extension. Later rows with the same extension then
                        // reuse the stored image.
                        Icon icon = getIconByType(extension);
                        if (icon == null)
                        {
                            item.ImageKey = "unknown";
                        }
                        else
                        {
                            imageList.Images.Add(extension, icon);
                            item.ImageKey = extension;
                        }
                    }
                }
                else
                {
                    item.ImageKey = "unknown";
                }
                item.SubItems.Add(file.LastWriteTime.ToString());
                if (extension != null)
                {
                    item.SubItems.Add(Win32.GetFileTypeDesc(extension));
                }
            }
            // The Tag keeps the WebDavFile itself, so code handling a selected row can get back to
            // the entry it came from.
            item.Tag = file;
            return item;
        }

        /// <summary>
        /// Filled once when the class is first used and shared by all callers of getIconByType1.
        /// </summary>
        private static Hashtable iconsInfo = RegisteredFileType.GetFileTypeAndIcon();
    }

}
