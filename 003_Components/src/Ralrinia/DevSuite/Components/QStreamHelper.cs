/*
 * Writes and reads primitive values on a stream in the fixed binary layout that the activation
 * record's Serialize and Deserialize share. Numbers use BitConverter byte order, byte arrays and
 * strings carry a 4-byte length prefix, and dates are stored as UTC ticks. Every Read method
 * throws InvalidOperationException through EnsureRead when the stream ends before the value is
 * complete, so a truncated buffer fails instead of giving partial values. Each Write has a
 * matching Read that must stay in step with it.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QStreamHelper
    {
        /// <summary>
        /// Called after each read with the exact byte count the value needs.
        /// </summary>
        private static void EnsureRead(int bytesRead, int bytesExpected)
        {
            if (bytesRead < bytesExpected)
            {
                throw new InvalidOperationException("The stream ended unexcepted");
            }
        }

        // A stream may return fewer bytes than asked for while more are still to come, so this
        // reads until the array is full or the stream ends, and returns the count read.
        private static int Read(Stream stream, byte[] array)
        {
            int total = 0;
            int num;
            while (total < array.Length && (num = stream.Read(array, total, array.Length - total)) > 0)
            {
                total += num;
            }
            return total;
        }

        public static void Write(int value, Stream stream)
        {
            // Writes exactly 4 bytes, which ReadInt32 expects back.
            stream.Write(BitConverter.GetBytes(value), 0, Marshal.SizeOf(value));
        }

        public static int ReadInt32(Stream stream)
        {
            byte[] array = new byte[Marshal.SizeOf(typeof(int))];
            int num = QStreamHelper.Read(stream, array);
            QStreamHelper.EnsureRead(num, array.Length);
            return BitConverter.ToInt32(array, 0);
        }

        public static void Write(long value, Stream stream)
        {
            // Writes exactly 8 bytes, which ReadInt64 expects back.
            stream.Write(BitConverter.GetBytes(value), 0, Marshal.SizeOf(value));
        }

        public static long ReadInt64(Stream stream)
        {
            byte[] array = new byte[Marshal.SizeOf(typeof(long))];
            int num = QStreamHelper.Read(stream, array);
            QStreamHelper.EnsureRead(num, array.Length);
            return BitConverter.ToInt64(array, 0);
        }

        public static void Write(bool value, Stream stream)
        {
            // BitConverter writes a bool as one byte, 1 for true and 0 for false. ReadBoolean
            // treats any nonzero byte as true.
            stream.Write(BitConverter.GetBytes(value), 0, 1);
        }

        public static bool ReadBoolean(Stream stream)
        {
            byte[] array = new byte[1];
            int num = QStreamHelper.Read(stream, array);
            QStreamHelper.EnsureRead(num, array.Length);
            return BitConverter.ToBoolean(array, 0);
        }

        public static void Write(byte[] value, Stream stream)
        {
            // Null and empty arrays both write length 0, and ReadBytes returns an empty array for
            // either, so null does not survive a round trip.
            int num = (value == null) ? 0 : value.Length;
            QStreamHelper.Write(num, stream);
            if (num > 0)
            {
                stream.Write(value, 0, num);
            }
        }

        public static byte[] ReadBytes(Stream stream)
        {
            int num = QStreamHelper.ReadInt32(stream); // First read the size of the array
            // Checked before allocating, so a damaged length cannot demand a huge array. 10 MB
            // here is 10,485,760 bytes.
            if (num > 10 * 1024 * 1024) // can't store more than 10MB in the array
            {
                throw new InvalidOperationException("Length of the byte array to read exceeded 10 MB");
            }
            byte[] array = new byte[num];
            if (num > 0)
            {
                int num2 = QStreamHelper.Read(stream, array);
                QStreamHelper.EnsureRead(num2, array.Length);
            }
            return array;
        }

        public static void Write(string value, Stream stream)
        {
            // A null string is written as empty and ReadString returns string.Empty. The prefix
            // counts UTF-8 bytes, not characters: "é" is 1 character but 2 bytes.
            QStreamHelper.Write(Encoding.UTF8.GetBytes((value == null) ? string.Empty : value), stream);
        }

        public static string ReadString(Stream stream)
        {
            byte[] array = QStreamHelper.ReadBytes(stream);
            return (array != null && array.Length != 0) ? Encoding.UTF8.GetString(array) : string.Empty;
        }

        public static void Write(DateTime value, Stream stream)
        {
            DateTime utcValue;
            // MinValue and MaxValue are stored unconverted so they read back as the same values.
            // ReadDateTime skips conversion for the same two values.
            if (value != DateTime.MaxValue && value != DateTime.MinValue)
            {
                utcValue = value.ToUniversalTime();
            }
            else
            {
                utcValue = value;
            }
            QStreamHelper.Write(utcValue.Ticks, stream);
        }

        public static DateTime ReadDateTime(Stream stream)
        {
            // The ticks produce a DateTime of unspecified kind, which ToLocalTime treats as UTC.
            // This turns the stored UTC moment back into local time, so a local time written and
            // read in the same time zone comes back unchanged.
            DateTime dateTime = new DateTime(QStreamHelper.ReadInt64(stream));
            if (dateTime == DateTime.MaxValue || dateTime == DateTime.MinValue)
            {
                return dateTime;
            }
            return dateTime.ToLocalTime();
        }

        public static void Write(Version value, Stream stream)
        {
            if (value == null)
            {
                value = new Version(0, 0, 0, 0);
            }
            QStreamHelper.Write(value.Major, stream);
            QStreamHelper.Write(value.Minor, stream);
            QStreamHelper.Write(value.Build, stream);
            QStreamHelper.Write(value.Revision, stream);
        }

        public static Version ReadVersion(Stream stream)
        {
            // C# evaluates arguments left to right, so the four ints are read as major, minor,
            // build and revision, in the order they were written.
            Version result = new Version(QStreamHelper.ReadInt32(stream), QStreamHelper.ReadInt32(stream), QStreamHelper.ReadInt32(stream), QStreamHelper.ReadInt32(stream));
            return result;
        }

        public static void Write(Guid value, Stream stream)
        {
            // Writes 16 bytes in Guid.ToByteArray order, with no length prefix, which ReadGuid
            // expects.
            byte[] array = value.ToByteArray();
            stream.Write(array, 0, array.Length);
        }

        public static Guid ReadGuid(Stream stream)
        {
            // Fixed at 16 bytes because Write(Guid) stores no length prefix.
            byte[] array = new byte[16];
            int num = QStreamHelper.Read(stream, array);
            QStreamHelper.EnsureRead(num, array.Length);
            return new Guid(array);
        }
    }
}
