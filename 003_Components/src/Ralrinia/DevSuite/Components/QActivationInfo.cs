/*
 * Holds one product activation record, checks whether it is still valid on this machine, and
 * converts it to and from an encrypted byte array. Create builds a new record from a key, a
 * product id and an assembly, and takes a snapshot of three hardware values read through WMI. The
 * byte-array constructor rebuilds a record from what Serialize produced. Whenever the snapshot or
 * the product is set, MatchHardware queries WMI again for each stored value and records the ones
 * still present as Qdsch flags. IsValid combines the activated flag, the product match, the
 * hardware match, the version range and the expiration date into one answer.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Policy;
using System.Reflection;
using System.Security.Permissions;
using System.Globalization;
using System.Management;
using System.Runtime.InteropServices;

namespace Ralrinia.DevSuite.Components
{
    /// <summary>
    /// Instances come from Create, which starts an unactivated record, or from the byte-array
    /// constructor. The setters then adjust single fields before Serialize persists them.
    /// </summary>
    public sealed class QActivationInfo
    {
        #region Private variables
        /// <summary>
        /// Serialize writes this first and Deserialize reads it first. Only Deserialize assigns it,
        /// so a record made by Create writes 0.
        /// </summary>
        private int dataFormat;
        private string customerData;
        private Version productVersion = new Version(0, 0, 0, 0);
        private Version minimumVersion = new Version(0, 0, 0, 0);
        private Version reservedVersion = new Version(0, 0, 0, 0);
        private Version maximumVersion = new Version(0, 0, 0, 0);
        private Guid activationKey;
        /// <summary>
        /// Create builds this from the machine name, a hyphen and an uppercase GUID in "D" format.
        /// SetInstallationId can replace it.
        /// </summary>
        private string installationId;
        /// <summary>
        /// The product id of the running code. SetProduct sets it, and Deserialize copies it from
        /// productId. IsProductMatch compares the two ids.
        /// </summary>
        private Guid currentProductId;
        /// <summary>
        /// The product id stored with the activation. Serialize writes this id, never
        /// currentProductId.
        /// </summary>
        private Guid productId;
        private string assemblyName;
        private bool activated;
        private bool hasExpirationDate;
        private bool hasMaximumVersion;
        private DateTime expirationDate;
        private DateTime reservedDate1;
        private DateTime activationDate;
        private DateTime reservedDate2;
        private int reservedValue;
        /// <summary>
        /// Keeps the flags as they were read from the stored bytes, because only Deserialize
        /// assigns it in this class. HasOneHardwareChange compares its bit count with the current
        /// one.
        /// </summary>
        private Qdsch originalHardwareMatch;
        /// <summary>
        /// SetProduct and RefreshHardwareSnapshot recompute this against the live machine. After
        /// Deserialize it holds the stored flags until one of them runs.
        /// </summary>
        private Qdsch hardwareMatch;
        /// <summary>
        /// 20 bytes built by CreateHardwareSnapshot, in this order: disk signature (4), processor
        /// id (8) and MAC address (8).
        /// </summary>
        private byte[] hardwareSnapshot;
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so unactivated records come only through Create, which fills every field the
        /// checks need.
        /// </summary>
        private QActivationInfo()
        {
        }

        /// <summary>
        /// Errors from decrypting or reading the fields propagate to the caller.
        /// QActivationInfoStoreFile.GetActivationInfo turns them into null.
        /// </summary>
        public QActivationInfo(byte[] data)
        {
            this.Deserialize(data);
        }
        #endregion

        #region Internal functions
        public static QActivationInfo Create(Guid activationKey, Guid productId, Assembly assembly)
        {
            QActivationInfo activationInfo = new QActivationInfo();
            AssemblyName name = assembly.GetName();
            activationInfo.activationKey = activationKey;
            activationInfo.productId = productId;
            activationInfo.assemblyName = name.Name;
            // The GUID is uppercased with the invariant culture, so the id does not depend on the
            // user's locale. A machine named PC01 gives "PC01-" followed by 36 uppercase GUID
            // characters.
            activationInfo.installationId = Environment.MachineName + "-" + Guid.NewGuid().ToString("D", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture);
            activationInfo.activated = false;
            // The snapshot must exist before SetProduct runs, because SetProduct passes it to
            // MatchHardware, which reads its length.
            activationInfo.RefreshHardwareSnapshot();
            // name.Version is the running assembly's version, so it becomes the productVersion
            // that the minimum and maximum checks compare against.
            activationInfo.SetProduct(productId, name.Version);
            return activationInfo;
        }

        public void SetProduct(Guid productId, Version version)
        {
            currentProductId = productId;
            productVersion = version;
            // Matching runs WMI queries, so every SetProduct call reads the machine's hardware
            // inventory again.
            hardwareMatch = MatchHardware(this.hardwareSnapshot);
        }

        public void RefreshHardwareSnapshot()
        {
            hardwareSnapshot = this.CreateHardwareSnapshot();
            // Matches the new snapshot right away. The values were just read from this machine, so
            // each nonzero component is normally found again.
            hardwareMatch = MatchHardware(hardwareSnapshot);
        }

        public void SetCustomerData(string value)
        {
            customerData = value;
        }

        public string GetInstallationId()
        {
            return installationId;
        }

        public void SetInstallationId(string value)
        {
            installationId = value;
        }

        public Guid GetProductId()
        {
            return productId;
        }

        public bool IsActivated()
        {
            return this.activated;
        }

        public void SetActivated(bool value)
        {
            this.activated = value;
        }

        public void SetHasMaximumVersion(bool value)
        {
            this.hasMaximumVersion = value;
        }

        public bool IsExpired()
        {
            if (this.hasExpirationDate)
            {
                // Only the date parts are compared. On the expiration day itself the record is not
                // expired, and from the next day on it is. ReadDateTime returns local time, which
                // matches DateTime.Now.
                return DateTime.Now.Date > this.expirationDate.Date;
            }
            return false;
        }

        public bool IsAboveMaximumVersion()
        {
            return this.hasMaximumVersion && this.maximumVersion < this.productVersion;
        }

        public bool IsExpiredOrAboveMaximumVersion()
        {
            return this.IsExpired() || this.IsAboveMaximumVersion();
        }

        public bool HasOneHardwareChange()
        {
            // True only when the stored match had exactly three bits set and the current match has
            // exactly two, as counted by CountMatches.
            return this.GetOriginalHardwareMatchCount() == 3 && this.GetHardwareMatchCount() == 2;
        }

        public bool IsValid()
        {
            // All five conditions must hold. The hardware part only reads the flags computed last,
            // so call SetProduct or RefreshHardwareSnapshot first to check the live machine.
            return IsActivated() && IsProductMatch() && IsHardwareMatch() && !IsBelowMinimumVersion() && !IsExpiredOrAboveMaximumVersion();
        }

        public void SetMinimumVersion(Version value)
        {
            this.minimumVersion = value;
        }

        public bool IsProductMatch()
        {
            // Right after Deserialize the two ids are equal, so this becomes false only after
            // SetProduct is given a different id.
            return this.productId == this.currentProductId;
        }

        public bool IsBelowMinimumVersion()
        {
            return this.minimumVersion > this.productVersion;
        }

        public void SetMaximumVersion(Version value)
        {
            this.maximumVersion = value;
        }

        public void SetActivationDate(DateTime value)
        {
            this.activationDate = value;
        }

        public int GetOriginalHardwareMatchCount()
        {
            return CountMatches(originalHardwareMatch);
        }

        public bool IsHardwareMatch()
        {
            // Reads the stored hardwareMatch and runs no WMI query.
            return IsSufficientMatch(this.GetHardwareMatch());
        }

        public Qdsch GetHardwareMatch()
        {
            return this.hardwareMatch;
        }

        public int GetHardwareMatchCount()
        {
            return CountMatches(this.hardwareMatch);
        }

        public byte[] GetHardwareSnapshot()
        {
            return hardwareSnapshot;
        }

        /// <summary>
        /// The field order here is the stored format. Deserialize reads in exactly the same order,
        /// so adding, removing or moving a field means changing both methods together. Encryption
        /// pads the plain bytes up to the next multiple of 8, always adding 1 to 8 bytes.
        /// </summary>
        public byte[] Serialize()
        {
            MemoryStream memoryStream = new MemoryStream();
            QStreamHelper.Write(this.dataFormat, (Stream)memoryStream);
            QStreamHelper.Write(this.customerData, (Stream)memoryStream);
            QStreamHelper.Write(activationKey, (Stream)memoryStream);
            QStreamHelper.Write(installationId, (Stream)memoryStream);
            QStreamHelper.Write(this.productId, (Stream)memoryStream);
            QStreamHelper.Write(this.assemblyName, (Stream)memoryStream);
            QStreamHelper.Write(this.activated, (Stream)memoryStream);
            QStreamHelper.Write(this.minimumVersion, (Stream)memoryStream);
            QStreamHelper.Write(this.productVersion, (Stream)memoryStream);
            QStreamHelper.Write(this.hasExpirationDate, (Stream)memoryStream);
            QStreamHelper.Write(this.hasMaximumVersion, (Stream)memoryStream);
            QStreamHelper.Write(this.expirationDate, (Stream)memoryStream);
            QStreamHelper.Write(this.reservedVersion, (Stream)memoryStream);
            QStreamHelper.Write(this.maximumVersion, (Stream)memoryStream);
            QStreamHelper.Write(this.reservedDate1, (Stream)memoryStream);
            QStreamHelper.Write(this.activationDate, (Stream)memoryStream);
            QStreamHelper.Write(this.reservedDate2, (Stream)memoryStream);
            QStreamHelper.Write(this.reservedValue, (Stream)memoryStream);
            // The flags are stored as plain ints and cast back to Qdsch when read.
            QStreamHelper.Write((int)this.originalHardwareMatch, (Stream)memoryStream);
            QStreamHelper.Write((int)this.hardwareMatch, (Stream)memoryStream);
            QStreamHelper.Write(this.hardwareSnapshot, (Stream)memoryStream);
            // Rewinds to the start so the whole buffer is copied out before encryption.
            memoryStream.Position = 0L;
            byte[] array = new byte[memoryStream.Length];
            memoryStream.Read(array, 0, array.Length);
            return QLicenseCrypto.Instance.Encrypt(array);
        }
        #endregion

        #region Private functions

        private void Deserialize(byte[] data)
        {
            // Decrypts the whole buffer first and then reads the fields one after another. A
            // buffer that is too short makes QStreamHelper throw InvalidOperationException.
            byte[] decrypted = QLicenseCrypto.Instance.Decrypt(data);
            MemoryStream memoryStream = new MemoryStream(decrypted);
            this.dataFormat = QStreamHelper.ReadInt32(memoryStream);
            this.customerData = QStreamHelper.ReadString(memoryStream);
            this.activationKey = QStreamHelper.ReadGuid((Stream)memoryStream);
            this.installationId = QStreamHelper.ReadString(memoryStream);
            this.productId = QStreamHelper.ReadGuid((Stream)memoryStream);
            // Treats the running product as matching until SetProduct says otherwise.
            this.currentProductId = this.productId;
            this.assemblyName = QStreamHelper.ReadString(memoryStream);
            this.activated = QStreamHelper.ReadBoolean(memoryStream);
            this.minimumVersion = QStreamHelper.ReadVersion(memoryStream);
            this.productVersion = QStreamHelper.ReadVersion(memoryStream);
            this.hasExpirationDate = QStreamHelper.ReadBoolean(memoryStream);
            this.hasMaximumVersion = QStreamHelper.ReadBoolean(memoryStream);
            this.expirationDate = QStreamHelper.ReadDateTime(memoryStream);
            this.reservedVersion = QStreamHelper.ReadVersion(memoryStream);
            this.maximumVersion = QStreamHelper.ReadVersion(memoryStream);
            this.reservedDate1 = QStreamHelper.ReadDateTime(memoryStream);
            this.activationDate = QStreamHelper.ReadDateTime(memoryStream);
            this.reservedDate2 = QStreamHelper.ReadDateTime(memoryStream);
            this.reservedValue = QStreamHelper.ReadInt32(memoryStream);
            this.originalHardwareMatch = (Qdsch)QStreamHelper.ReadInt32(memoryStream);
            this.hardwareMatch = (Qdsch)QStreamHelper.ReadInt32(memoryStream);
            // The length is not checked here. MatchHardware throws later if the snapshot is not 20
            // bytes.
            this.hardwareSnapshot = QStreamHelper.ReadBytes(memoryStream);
        }

        /// <summary>
        /// Returns the first nonzero Signature among the disk drives WMI lists. It returns 0 when
        /// none has a nonzero signature or when any WMI or conversion error occurs.
        /// </summary>
        private uint GetDiskSignature()
        {
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT Signature FROM Win32_DiskDrive");
                ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // A null property converts to 0 and is skipped like a zero signature.
                    uint num = Convert.ToUInt32(managementObject["Signature"], CultureInfo.InvariantCulture);
                    if (num != 0u)
                    {
                        return num;
                    }
                }
            }
            catch
            {
            }
            return 0u;
        }

        /// <summary>
        /// Zero means the value was never collected, so it never counts as a match. Any WMI error
        /// also gives false.
        /// </summary>
        private static bool DiskSignatureExists(uint signature)
        {
            try
            {
                if (signature == 0u)
                {
                    return false;
                }
                // The signature goes into the quoted WQL literal in decimal.
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT Signature FROM Win32_DiskDrive where Signature = '" + signature + "'");
                ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
                return managementObjectCollection != null && managementObjectCollection.Count > 0;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns the first nonzero ProcessorId, parsed as hex. A parse error leaves the loop
        /// through the catch, so one unreadable entry ends the search with 0.
        /// </summary>
        private ulong GetProcessorId()
        {
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
                ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    string text = Convert.ToString(managementObject["ProcessorId"], CultureInfo.InvariantCulture);
                    // A null property becomes an empty string, which fails to parse and so ends
                    // the search.
                    ulong num = ulong.Parse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
                    if (num != 0ul)
                    {
                        return num;
                    }
                }
            }
            catch
            {
            }
            return 0ul;
        }

        private static bool ProcessorIdExists(ulong processorId)
        {
            try
            {
                if (processorId == 0ul)
                {
                    return false;
                }
                // Zero-padded to 16 uppercase hex digits. For example, 0x1F becomes
                // "000000000000001F".
                string str = string.Format(CultureInfo.InvariantCulture, "{0:X16}", processorId);
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor where ProcessorId = '" + str + "'");
                ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
                return managementObjectCollection.Count > 0;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns the MAC address of the first IP-enabled adapter whose address parses as nonzero
        /// hex. It returns 0 on any error.
        /// </summary>
        private ulong GetMacAddress()
        {
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT MACAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = true");
                ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    string text = Convert.ToString(managementObject["MACAddress"], CultureInfo.InvariantCulture);
                    // Example: "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E", which parses as
                    // 0x001A2B3C4D5E.
                    text = text.Replace(":", "");
                    ulong num = ulong.Parse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
                    if (num != 0ul)
                    {
                        return num;
                    }
                }
            }
            catch
            {
            }
            return 0ul;
        }

        private static bool MacAddressExists(ulong macAddress)
        {
            try
            {
                if (macAddress == 0ul)
                {
                    return false;
                }
                byte[] bytes = BitConverter.GetBytes(macAddress);
                // Rebuilds the colon form that WMI reports. On little-endian platforms bytes[0]
                // holds the lowest octet, so printing bytes 5 down to 0 turns 0x001A2B3C4D5E into
                // "00:1A:2B:3C:4D:5E". Bytes 6 and 7 are not used.
                string str = string.Format(CultureInfo.InvariantCulture, "{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", bytes[5], bytes[4], bytes[3], bytes[2], bytes[1], bytes[0]);
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT MACAddress FROM Win32_NetworkAdapterConfiguration where MACAddress = '" + str + "'");
                ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
                return managementObjectCollection.Count > 0;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Reverses CreateHardwareSnapshot. It expects exactly 4 + 8 + 8 = 20 bytes and throws
        /// InvalidOperationException for any other length.
        /// </summary>
        private static void SplitHardwareSnapshot(byte[] snapshot, out uint diskSignature, out ulong processorId, out ulong macAddress)
        {
            diskSignature = 0u;
            processorId = 0ul;
            macAddress = 0ul;
            int num = 0;
            if ((long)snapshot.Length != (long)(Marshal.SizeOf(diskSignature) + Marshal.SizeOf(processorId) + Marshal.SizeOf(processorId)))
            {
                throw new InvalidOperationException("Hardware snapshot has not the required length");
            }
            diskSignature = BitConverter.ToUInt32(snapshot, num);
            num += Marshal.SizeOf(diskSignature);
            processorId = BitConverter.ToUInt64(snapshot, num);
            num += Marshal.SizeOf(processorId);
            macAddress = BitConverter.ToUInt64(snapshot, num);
            num += Marshal.SizeOf(macAddress);
        }

        /// <summary>
        /// Places the disk signature in bytes 0-3, the processor id in bytes 4-11 and the MAC
        /// address in bytes 12-19. A component that could not be read is stored as zero bytes. The
        /// size 20 must equal the three GetBytes lengths added together, and SplitHardwareSnapshot
        /// must use the same layout.
        /// </summary>
        private byte[] CreateHardwareSnapshot()
        {
            byte[] bytes = BitConverter.GetBytes(this.GetDiskSignature());
            byte[] bytes2 = BitConverter.GetBytes(this.GetProcessorId());
            byte[] bytes3 = BitConverter.GetBytes(this.GetMacAddress());
            byte[] array = new byte[20];
            int num = 0;
            Array.Copy(bytes, 0, array, num, bytes.Length);
            num += bytes.Length;
            Array.Copy(bytes2, 0, array, num, bytes2.Length);
            num += bytes2.Length;
            Array.Copy(bytes3, 0, array, num, bytes3.Length);
            num += bytes3.Length;
            return array;
        }
        #endregion

        /// <summary>
        /// Counts the set bits among the low eight bits and ignores higher bits. Example: the value
        /// 0b0101 counts 2.
        /// </summary>
        public static int CountMatches(Qdsch match)
        {
            int num = 0;
            int num2 = (int) match;
            for (int i = 0; i < 8; i++)
            {
                if ((num2 >> i & 1) == 1)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Starts from Qdsch.a and ORs in b, c or d for each stored component that is nonzero and
        /// still reported by WMI on this machine. It is static so it can check any snapshot, not
        /// only this instance's.
        /// </summary>
        public static Qdsch MatchHardware(byte[] snapshot)
        {
            Qdsch qdsch = Qdsch.a;
            uint num = 0u;
            ulong num2 = 0ul;
            ulong num3 = 0ul;
            SplitHardwareSnapshot(snapshot, out num, out num2, out num3);
            if (num != 0u && DiskSignatureExists(num))
            {
                qdsch |= Qdsch.b;
            }
            if (num2 != 0ul && ProcessorIdExists(num2))
            {
                qdsch |= Qdsch.c;
            }
            if (num3 != 0ul && MacAddressExists(num3))
            {
                qdsch |= Qdsch.d;
            }
            return qdsch;
        }

        /// <summary>
        /// True when CountMatches finds at least two set bits.
        /// </summary>
        public static bool IsSufficientMatch(Qdsch match)
        {
            return CountMatches(match) >= 2;
        }
    }
}
