/*
 * Reads and writes an activation record in a per-product registry location, under the value name
 * "ActivationInfo". Save also writes a "License" value holding a QSystemLicenseData built from the
 * record, but only while the record is activated; otherwise Save deletes that value.
 * GetActivationInfo returns null both when nothing is stored and when the stored bytes cannot be
 * decrypted or parsed.
 */
using System.IO.IsolatedStorage;
using System.Security.Policy;
using System.Security.Permissions;
using System.Globalization;

namespace Ralrinia.DevSuite.Components
{
    public sealed class QActivationInfoStoreFile
    {
        private string productName;
        private string activationValueName;
        private string licenseValueName;

        public QActivationInfoStoreFile(string productName)
        {
            this.productName = productName;
            this.activationValueName = "ActivationInfo";
            this.licenseValueName = "License";
        }

        public QActivationInfo GetActivationInfo()
        {
            byte[] data = QRegistryStore.ReadValue(this.productName, this.activationValueName);
            if (data != null && data.Length > 0)
            {
                try
                {
                    QActivationInfo result = new QActivationInfo(data);
                    return result;
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        public void Save(QActivationInfo activationInfo)
        {
            if (activationInfo != null)
            {
                byte[] data = activationInfo.Serialize();
                QRegistryStore.WriteValue(data, this.productName, this.activationValueName);
            }
            else
            {
                // Passing null removes the stored record, and the License value below is removed
                // with it.
                QRegistryStore.DeleteValue(this.productName, this.activationValueName);
            }
            // The constructor sets licenseValueName to a fixed non-empty name, so this check
            // passes in the code shown.
            if (this.licenseValueName != null && this.licenseValueName.Length > 0)
            {
                // For null or an unactivated record the License value is deleted, so that value
                // exists only alongside an activated record.
                if (activationInfo == null || !activationInfo.IsActivated())
                {
                    QRegistryStore.DeleteValue(this.productName, this.licenseValueName);
                    return;
                }
                QSystemLicenseData licenseData = new QSystemLicenseData(activationInfo.GetInstallationId(), activationInfo.GetProductId().ToString("D", CultureInfo.InvariantCulture), activationInfo.GetHardwareSnapshot());
                QRegistryStore.WriteValue(licenseData.ToEncryptedBytes(), this.productName, this.licenseValueName);
            }
        }
    }
}
