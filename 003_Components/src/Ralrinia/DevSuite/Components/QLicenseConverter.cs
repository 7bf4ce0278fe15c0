/*
 * Migrates an older license to an activation record. When no activation record is stored for the
 * given product, it reads the old "License" value and checks its product id against the suite's
 * product GUID. If the license passes its own check, it creates an activated QActivationInfo and
 * saves it. The method returns true only when it created and saved a new record.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.Management;
using System.IO.IsolatedStorage;
using System.Security.Policy;
using System.Security.Permissions;
using System.Reflection;

namespace Ralrinia.DevSuite.Components
{
    public partial class QLicenseConverter
    {
        /// <summary>
        /// Reads the data with Qdscg.b under the suite's internal product name. The parsed license
        /// is accepted only when the text from f() equals the product GUID in "D" format, ignoring
        /// case; missing data or a mismatch gives null. g() is called on an accepted license before
        /// it is returned.
        /// </summary>
        private static Qdscn GetOldLicense()
        {
            byte[] data = null;
            // get the old license
            data = Qdscg.b(QConstants.DevSuiteProductInfo.ProductNameInternal, "License");
            if (data != null)
            {
                Qdscn license = Qdscn.b(data);
                if (license != null && string.Compare(license.f(), QConstants.DevSuiteProductInfo.ProductGuid.ToString("D", CultureInfo.InvariantCulture), true, CultureInfo.InvariantCulture) == 0)
                {
                    license.g();
                    return license;
                }
                return null;
            }
            return null;
        }

        public static bool ConvertOldLicenseToNewActivation(string productNameInternal)
        {
            QActivationInfoStoreFile storeFile = new QActivationInfoStoreFile(productNameInternal);
            QActivationInfo activationInfo = storeFile.GetActivationInfo();
            // An existing record, valid or not, is never overwritten; in that case the method
            // returns false.
            if (activationInfo == null)
            {                
                // get the old license
                Qdscn oldLicense = GetOldLicense();
                // d() must return true for the old license to be converted.
                if (oldLicense != null && oldLicense.d())
                {
                    // create the activation info
                    Guid activationKeyGuid;
                    string productCustomerData;
                    GetActivationKeyFromLicense(out activationKeyGuid, out productCustomerData);
                    // This assembly's version becomes the record's product version, and Create
                    // also reads the current hardware.
                    activationInfo = QActivationInfo.Create(activationKeyGuid, QConstants.DevSuiteProductInfo.ProductGuid, typeof(QLicenseConverter).Assembly);
                    activationInfo.SetCustomerData(productCustomerData);
                    // Replaces the installation id that Create generated with the one from e() on
                    // the old license.
                    activationInfo.SetInstallationId(oldLicense.e());
                    activationInfo.SetHasMaximumVersion(true);
                    activationInfo.SetActivationDate(DateTime.Now);
                    // Must be set before Save, because Save writes the License value only for an
                    // activated record.
                    activationInfo.SetActivated(true);
                    activationInfo.SetMinimumVersion(new Version(2, 0, 0, 0));
                    activationInfo.SetMaximumVersion(new Version(0, 0, 0, 0));
                    storeFile.Save(activationInfo);

                    return true;
                }
            }
            return false;
        }
    }
}
