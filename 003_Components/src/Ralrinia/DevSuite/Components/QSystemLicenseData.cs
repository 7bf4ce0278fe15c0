/*
 * Packs an installation id, a product id string and a hardware snapshot into one encrypted byte
 * array after a fixed ASCII header. The layout is the 12 header characters, then, for each of the
 * three fields, a 4-byte length followed by its bytes. Strings are written as ASCII, and null
 * fields are written as empty. Example: a 20-character installation id, a 36-character product
 * GUID and a 20-byte snapshot give 12+4+20+4+36+4+20 = 100 bytes, which QLicenseCrypto pads to
 * 104.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QSystemLicenseData
    {
        private const string Header = "__QSYSTEMLIC";

        private string installationId;
        private string productId;
        private byte[] hardwareSnapshot;
        public QSystemLicenseData(string installationId, string productId, byte[] hardwareSnapshot)
        {
            this.installationId = installationId;
            this.productId = productId;
            this.hardwareSnapshot = hardwareSnapshot;
        }

        public byte[] ToEncryptedBytes()
        {
            string text = (this.installationId != null) ? this.installationId : string.Empty;
            string text2 = (this.productId != null) ? this.productId : string.Empty;
            byte[] array = (this.hardwareSnapshot != null) ? this.hardwareSnapshot : new byte[0];
            int num = text.Length;
            int num2 = text2.Length;
            int num3 = array.Length;
            // The string lengths count characters, which equals the ASCII byte count for plain
            // ASCII text.
            byte[] value = new byte[Header.Length + Marshal.SizeOf(num) + text.Length + Marshal.SizeOf(num2) + text2.Length + Marshal.SizeOf(num3) + array.Length];
            int num4 = 0;
            Encoding.ASCII.GetBytes(Header, 0, Header.Length, value, num4);
            num4 += Header.Length;
            Array.Copy(BitConverter.GetBytes(num), 0, value, num4, Marshal.SizeOf(num));
            num4 += Marshal.SizeOf(num);
            Encoding.ASCII.GetBytes(text, 0, text.Length, value, num4);
            num4 += num;
            Array.Copy(BitConverter.GetBytes(num2), 0, value, num4, Marshal.SizeOf(num2));
            num4 += Marshal.SizeOf(num2);
            Encoding.ASCII.GetBytes(text2, 0, text2.Length, value, num4);
            num4 += num2;
            Array.Copy(BitConverter.GetBytes(num3), 0, value, num4, Marshal.SizeOf(num3));
            num4 += Marshal.SizeOf(num3);
            Array.Copy(array, 0, value, num4, num3);
            // Encrypted with the same shared key as the activation record.
            return QLicenseCrypto.Instance.Encrypt(value);
        }
    }
}
