/*
 * Checks a hardware-bound license. CreateLicense DES-decrypts a byte array, checks a fixed ASCII
 * header, and parses the length-prefixed signature, key and license data that must fill the rest
 * exactly. CheckLicense passes the license data to QSystemConfigurationHelper.GetLicenseStatus,
 * which splits it into a disk signature, a processor id and a MAC address and asks WMI whether
 * each exists on this machine. IsValid needs two of the three to match. The helper also reads
 * binary and string values from a subkey of HKEY_LOCAL_MACHINE.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.IO;
using System.Management;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

using
 Ralrinia.
 DevSuite.
 Components;

namespace Ralrinia.DevSuite.Components
{
    /// <summary>
    /// License information for the system.
    /// </summary>
    internal sealed class QSystemLicense
    {
        private string _signature;
        private string _licenseKey;
        private byte[] _licenseData;
        /// <summary>
        /// Set only by CheckLicense and None by default, so ChecksPassed is 0 and IsValid is false
        /// until CheckLicense runs.
        /// </summary>
        private QSystemLicenseStatus _status;

        #region Static Fields

        /// <summary>
        /// The decrypted data must start with these ASCII bytes, and their count sets the minimum
        /// length accepted.
        /// </summary>
        private const string LicenseFileIdString = "__QSYSTEMLIC";

        /// <summary>
        /// The cipher and both transforms are static and are built once by InitializeCoder, then
        /// shared by all instances.
        /// </summary>
        private static DES coder = null;

        private static ICryptoTransform encryptor = null;

        private static ICryptoTransform decryptor = null;

        #endregion Static Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QSystemLicense"/> class.
        /// </summary>
        /// <param name="signature">The signature.</param>
        /// <param name="licenseKey">The license key.</param>
        /// <param name="licenseData">The license data.</param>
        public QSystemLicense(string signature, string licenseKey, byte[] licenseData)
        {
            this._signature = signature;
            this._licenseKey = licenseKey;
            this._licenseData = licenseData;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the license key.
        /// </summary>
        /// <value>The license key.</value>
        public string LicenseKey
        {
            get
            {
                return this._licenseKey;
            }
        }

        /// <summary>
        /// Gets the signature.
        /// </summary>
        /// <value>The signature.</value>
        public string Signature
        {
            get
            {
                return this._signature;
            }
        }

 
        /// <summary>
        /// Gets the number of hardware checks that passed.
        /// </summary>
        /// <value>The checks passed.</value>
        public int ChecksPassed
        {
            get
            {
                // Counts the set match flags; for example, HardDriveMatch and MACMatch together
                // give 2.
                int checksPassed = 0;

                if ((this._status & QSystemLicenseStatus.HardDriveMatch) == QSystemLicenseStatus.HardDriveMatch)
                    checksPassed++;

                if ((this._status & QSystemLicenseStatus.ProcessorMatch) == QSystemLicenseStatus.ProcessorMatch)
                    checksPassed++;

                if ((this._status & QSystemLicenseStatus.MACMatch) == QSystemLicenseStatus.MACMatch)
                    checksPassed++;

                return checksPassed;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // Two of three checks are enough, so a license whose stored values no longer match
                // one of the three components is still valid.
                return this.ChecksPassed >= 2;
            }
        }
        #endregion Public Properties

        #region Methods

        /// <summary>
        /// The checks the license.
        /// </summary>
        public void CheckLicense()
        {

            // Null or empty license data gives None without any WMI query.
            if (this._licenseData != null)
            {
                if (this._licenseData.Length != 0)
                {
                    this._status = QSystemConfigurationHelper.GetLicenseStatus(this._licenseData);
                    return;
                }
            }
            this._status = QSystemLicenseStatus.None;
        }

        /// <summary>
        /// The creates the license.
        /// </summary>
        /// <param name="information">The encrypted license information.</param>
        /// <returns></returns>
        public static QSystemLicense CreateLicense(byte[] information)
        {
            try
            {
                // Layout after decryption: the header, then three fields, each an Int32 length in
                // BitConverter byte order followed by that many bytes (ASCII signature, ASCII key,
                // raw license data).
                if (information == null)
                    return null;

                //Decrypt byte Array
                byte[] decryptedData = Decrypt(information);
                // A null result means decryption failed; too short a result cannot hold the
                // header.
                if (decryptedData == null || decryptedData.Length < (LicenseFileIdString.Length))
                    return null;

                int position = 0;

                string licenseFileIdString = System.Text.Encoding.ASCII.GetString(decryptedData, position, LicenseFileIdString.Length);
                if (licenseFileIdString != LicenseFileIdString)
                    return null;

                position += LicenseFileIdString.Length;

                // Read length of the signature.
                int signatureStringLength = BitConverter.ToInt32(decryptedData, position);
                // Marshal.SizeOf of an int is 4, which steps past the length prefix.
                position += Marshal.SizeOf(signatureStringLength);

                // Read signature.
                string signature = System.Text.Encoding.ASCII.GetString(decryptedData, position, signatureStringLength);
                position += signatureStringLength;

                // Read licenseKey length.
                int licenseKeyStringLength = BitConverter.ToInt32(decryptedData, position);
                position += Marshal.SizeOf(licenseKeyStringLength);

                // Read license key.
                string licenseKeyString = System.Text.Encoding.ASCII.GetString(decryptedData, position, licenseKeyStringLength);
                position += licenseKeyStringLength;

                // Read license data length.
                int licenseDataLength = BitConverter.ToInt32(decryptedData, position);
                position += Marshal.SizeOf(licenseDataLength);

                //Read license data.
                byte[] licenseData = new byte[licenseDataLength];
                Array.Copy(decryptedData, position, licenseData, 0, licenseDataLength);
                position += licenseDataLength;

                // Trailing bytes after the last field reject the blob, so the fields must fill it
                // exactly.
                if (position != decryptedData.Length)
                    return null;

                return new QSystemLicense(signature, licenseKeyString, licenseData);
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            catch (RankException)
            {
                return null;
            }
            catch (ArrayTypeMismatchException)
            {
                return null;
            }
            catch (InvalidCastException)
            {
                return null;
            }
        }

        #region DES Cryptography

        private static void InitializeCoder()
        {
            // Once built, the cipher objects are reused by every later Decrypt.
            if (coder != null)
                return;

            // GetMessage returns two lists of bytes, the key first and the IV second.
            object[] message = (object[])GetMessage();
            ArrayList keyAsArrayList = (ArrayList)message[0];
            ArrayList ivAsArrayList = (ArrayList)message[1];

            QSystemLicense.coder = new DESCryptoServiceProvider();
            QSystemLicense.coder.Mode = CipherMode.ECB;
            QSystemLicense.coder.Padding = PaddingMode.PKCS7;

            QSystemLicense.encryptor = QSystemLicense.coder.CreateEncryptor((byte[])keyAsArrayList.ToArray(typeof(byte)), (byte[])ivAsArrayList.ToArray(typeof(byte)));
            QSystemLicense.decryptor = QSystemLicense.coder.CreateDecryptor((byte[])keyAsArrayList.ToArray(typeof(byte)), (byte[])ivAsArrayList.ToArray(typeof(byte)));
        }

        /// <summary>
        /// Decrypts the specified encrypted.
        /// </summary>
        /// <param name="encrypted">The encrypted.</param>
        /// <returns></returns>
        private static byte[] Decrypt(byte[] encrypted)
        {
            MemoryStream memStream = null;
            try
            {
                InitializeCoder();
                // The CryptoStream writes decrypted bytes into memStream, and FlushFinalBlock
                // processes the last block and removes the PKCS7 padding.
                memStream = new MemoryStream();
                CryptoStream decStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Write);
                decStream.Write(encrypted, 0, encrypted.Length);
                decStream.FlushFinalBlock();
                decStream.Close();
                memStream.Close();
            }
            catch (System.NotSupportedException)
            {
                return null;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                return null;
            }
            catch (System.ArgumentException)
            {
                return null;
            }
            // MemoryStream.ToArray still works after Close, which is why the result is read only
            // after both streams are closed.
            return memStream.ToArray();
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <returns></returns>
        private static object GetMessage()
        {
            // Uses the first 16 characters of an internal resource string, keeping each
            // character's low byte. Even positions become the 8 key bytes and odd positions the 8
            // IV bytes, the sizes DES needs.
            string message = QResources.GetInternalString("QNinerMessage01");
            ArrayList key = new ArrayList();
            ArrayList iv = new ArrayList();

            for (int index = 0; index < 16; index++)
            {
                if (index % 2 == 0)
                    key.Add((byte)message[index]);
                else
                    iv.Add((byte)message[index]);
            }

            return new object[] { key, iv };
        }

        #endregion DES Cryptography

        #endregion Methods
    }

    internal sealed class QSystemConfigurationHelper
    {
        private static bool IsValidHDDSignature(uint signature)
        {
            try
            {
                // Any disk whose signature equals the value counts as a match; the exceptions
                // caught below also give false.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Signature FROM Win32_DiskDrive where Signature = '" + signature + "'");

                ManagementObjectCollection queryCollection = searcher.Get();
                if (queryCollection != null && queryCollection.Count > 0)
                    return true;
            }
            catch (ArgumentNullException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (OverflowException)
            {
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }

            return false;
        }

        private static bool IsValidProcessorId(ulong id)
        {
            try
            {
                // X16 gives 16 uppercase hex digits, zero-padded; for example, id 0x1F becomes
                // 000000000000001F.
                string sID = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:X16}", id);

                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor where ProcessorId = '" + sID + "'");

                ManagementObjectCollection queryCollection = searcher.Get();
                if (queryCollection != null && queryCollection.Count > 0)
                    return true;
            }
            catch (ArgumentNullException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (OverflowException)
            {
            }
            catch(System.Runtime.InteropServices.COMException)
            {
            }
            return false;
        }

        private static bool IsValidMAC(ulong mac)
        {
            try
            {
                // On a little-endian machine, data[0] is the lowest byte, so the low 48 bits print
                // most significant first; for example, 0x001122334455 becomes 00:11:22:33:44:55.
                byte[] data = BitConverter.GetBytes(mac);
                string sMAC = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", data[5], data[4], data[3], data[2], data[1], data[0]);

                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT MACAddress FROM Win32_NetworkAdapterConfiguration where MACAddress = '" + sMAC + "'");

                ManagementObjectCollection queryCollection = searcher.Get();
                if (queryCollection != null && queryCollection.Count > 0)
                    return true;
            }
            catch (ArgumentNullException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (OverflowException)
            {
            }
            catch(System.Runtime.InteropServices.COMException)
            {
            }
            return false;
        }

        private static void ReadInformation(byte[] information, out uint HDDSignature, out ulong processorId, out ulong MAC)
        {
            HDDSignature = 0;
            processorId = 0;
            MAC = 0;

            int startByte = 0;

            // The input must be exactly 4 + 8 + 8 = 20 bytes. Any other length throws
            // InvalidOperationException, which neither GetLicenseStatus nor CheckLicense catches.
            if (information.Length != (Marshal.SizeOf(HDDSignature) + Marshal.SizeOf(processorId) + Marshal.SizeOf(processorId)))
                throw new InvalidOperationException(QResources.GetString("QSystemConfiguration_SnapshotInvalidLength"));

            // Field order is the uint disk signature, then the ulong processor id, then the ulong
            // MAC, read in BitConverter byte order.
            HDDSignature = BitConverter.ToUInt32(information, startByte);
            startByte += Marshal.SizeOf(HDDSignature);

            processorId = BitConverter.ToUInt64(information, startByte);
            startByte += Marshal.SizeOf(processorId);

            MAC = BitConverter.ToUInt64(information, startByte);
            startByte += Marshal.SizeOf(MAC);
        }

        internal static QSystemLicenseStatus GetLicenseStatus(byte[] information)
        {
            QSystemLicenseStatus licenseStatus = QSystemLicenseStatus.None;

            uint checkedHDDSignature = 0;
            ulong checkedProcessorId = 0;
            ulong checkedmacAddress = 0;

            ReadInformation(information, out checkedHDDSignature, out checkedProcessorId, out checkedmacAddress);

            // A zero field counts as absent and skips its WMI query, leaving its flag unset.
            if (checkedHDDSignature != 0)
            {
                if (IsValidHDDSignature(checkedHDDSignature))
                    licenseStatus |= QSystemLicenseStatus.HardDriveMatch;
            }

            // For example, a matching disk, a zero processor id and a matching MAC give
            // HardDriveMatch and MACMatch, which is two checks and so valid.
            if (checkedProcessorId != 0 && IsValidProcessorId(checkedProcessorId))
            {
                licenseStatus |= QSystemLicenseStatus.ProcessorMatch;
            }

            if (checkedmacAddress != 0)
            {
                if (IsValidMAC(checkedmacAddress))
                    licenseStatus |= QSystemLicenseStatus.MACMatch;
            }
            return licenseStatus;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="systemFolder">The system folder.</param>
        /// <param name="valueName">Name of the value.</param>
        /// <returns></returns>
        internal static byte[] GetData(string systemFolder, string valueName)
        {
            Microsoft.Win32.RegistryKey registryKey = null;
            try
            {
                // A missing subkey returns null; the key opened here is closed in the finally
                // block on every path.
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\RALRINIA\" + systemFolder);

                if (registryKey == null)
                    return null;

                object valueOfKeyName = registryKey.GetValue(valueName);
                // A missing value returns null, as do the caught exceptions.
                if (valueOfKeyName != null)
                    return (byte[])valueOfKeyName;
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
            finally
            {
                if (registryKey != null)
                    registryKey.Close();
            }
            return null;
        }

       
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="systemFolder">The system folder.</param>
        /// <param name="valueName">Name of the value.</param>
        /// <returns></returns>
        internal static string GetString(string systemFolder, string valueName)
        {
            // Unlike GetData, this method catches nothing, so registry errors reach the caller;
            // the key is still closed in the finally block.
            Microsoft.Win32.RegistryKey registryKey = null;

            try
            {
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\RALRINIA\" + systemFolder);

                if (registryKey == null)
                    return null;

                object valueOfKeyName = registryKey.GetValue(valueName);
                if (valueOfKeyName != null)
                    return (string)valueOfKeyName;
            }
            finally
            {
                if (registryKey != null)
                    registryKey.Close();
            }
            return null;
        }
    }
}
#pragma warning restore 1591
