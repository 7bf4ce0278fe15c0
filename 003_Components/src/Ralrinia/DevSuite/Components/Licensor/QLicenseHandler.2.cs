/*
 * Decides, when a component is created, whether its type is licensed, and packages the outcome for
 * the licensing dialog. GetLicense takes one of three paths. While a live dev-mode token set
 * through Disable exists, it grants the hashed key outright. At design time, a license file that
 * grants access yields a saved key; otherwise the saved key becomes "ILLEGAL" and cached trial
 * data picks a trial exception state. At run time, the saved key must equal the type's hash,
 * unless the process name matches a stored hash. QLicenseContextValidationResult carries the key,
 * validity and a feature flag, and the exception class carries trial details and a countdown for
 * the dialog.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components.Licensor
{
    internal sealed class QDevSuiteLicenseProvider : LicenseProvider
    {

        /// <summary>
        /// Countdown lengths handed to the trial exception. The dialog starts its timer only for a
        /// value above zero, so 0 leaves OK usable at once, while 5 keeps it disabled for five
        /// one-second ticks.
        /// </summary>
        internal const int NoCountDownSeconds = 0;
        internal const int DesigntimeCountDownSeconds = 5;

        public QDevSuiteLicenseProvider()
        {
        }

        /// <summary>
        /// Returns null for a null context. The result also stays null when UsageMode is neither
        /// Designtime nor Runtime and no dev-mode token is live. Otherwise the returned result's
        /// IsValid and Feature tell the caller whether the dialog is needed.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            QLicenseContextValidationResult result = null;
            string licKey = null;

            if (context == null)
            {
                return null;
            }
            // A live token placed by Disable short-circuits every check, so controls built while
            // it is set get a valid key without reading the license file or trial cache.
            if ((QDevSuiteLicenseProvider.devSuiteProductDevMode != null) && !QDevSuiteLicenseProvider.devSuiteProductDevMode.IsDisposed)
            {
                licKey = getValue(type);
                result = new QLicenseContextValidationResult(licKey, true);
            }
            else if (context.UsageMode == LicenseUsageMode.Designtime)
            {
                // The license file is read again on every design-time call; nothing here caches
                // it.
                QDevSuiteLicenseFileContent licenseFileContents = GetDesignTimeLicenseFileContents();
                if ((licenseFileContents != null) && licenseFileContents.Access)
                {
                    licKey = getValue(type);
                    result = new QLicenseContextValidationResult(licKey, true);
                    // Saving the real hash lets a later run-time check at the saved-key branch
                    // compare it against getValue for the same type and succeed.
                    context.SetSavedLicenseKey(type, licKey);
                    // An owner license stays valid but sets a feature, which makes
                    // IsPreActionNeeded true, so the dialog can still be shown for it.
                    if (licenseFileContents.Owner)
                    {
                        result.Feature = QLicenseContextValidationResultFeature.DevSuiteLifeTimeDeveloperLicense;
                    }
                }
                else
                {
                    // "ILLEGAL" can never match at run time, because getValue always returns an
                    // 88-character Base64 string (64 SHA-512 bytes) and this is 7 characters.
                    context.SetSavedLicenseKey(type, getIllegalLicenseKey());
                    QDevSuiteTrialInformation trialInformationRecord = GetCachedTrialInformation();
                    QDevSuiteTrialLicenseExpiredException trialException = null;

                    // The checks run in order: missing cache, then a used date, then a date in the
                    // past, and only then an expired trial, which needs a license file. Trace: a
                    // cache record with neither flag set and a null license file picks no
                    // exception, so the result below is valid even with the "ILLEGAL" key.
                    if (trialInformationRecord == null)
                    {
                        trialException = new QDevSuiteTrialLicenseExpiredException(type, instance, QDevSuiteTrialLicenseExpiredState.NoLicx, LicenseUsageMode.Designtime, trialInformationRecord, licenseFileContents, DesigntimeCountDownSeconds);
                    }
                    else if (trialInformationRecord.OKDateTimeUsed)
                    {
                        trialException = new QDevSuiteTrialLicenseExpiredException(type, instance, QDevSuiteTrialLicenseExpiredState.OKDateTimeUsed, LicenseUsageMode.Designtime, trialInformationRecord, licenseFileContents, DesigntimeCountDownSeconds);
                    }
                    else if (trialInformationRecord.OKDateTimeIsInPast)
                    {
                        trialException = new QDevSuiteTrialLicenseExpiredException(type, instance, QDevSuiteTrialLicenseExpiredState.OKDateTimeIsInPast, LicenseUsageMode.Designtime, trialInformationRecord, licenseFileContents, DesigntimeCountDownSeconds);
                    }
                    else if (licenseFileContents != null)
                    {
                        trialException = new QDevSuiteTrialLicenseExpiredException(type, instance, QDevSuiteTrialLicenseExpiredState.TrialExpirded, LicenseUsageMode.Designtime, trialInformationRecord, licenseFileContents, NoCountDownSeconds);
                    }
                    // Validity depends only on whether an exception state was chosen; assigning a
                    // non-null exception also switches Feature to TrialLicense.
                    result = new QLicenseContextValidationResult(getIllegalLicenseKey(), trialException == null);
                    result.LicenseException = trialException;
                    return result;
                }
            }
            else if (context.UsageMode == LicenseUsageMode.Runtime)
            {
                // A process whose lowercased name hashes to the stored value is accepted without
                // any saved key.
                if (IsFormDesignerProcess())
                {                    
                    licKey = getValue(type);
                    result = new QLicenseContextValidationResult(licKey, true);
                    return result;
                }
                licKey = context.GetSavedLicenseKey(type, null);
                // Run-time acceptance requires the key saved at design time to equal the freshly
                // computed hash for this exact type name.
                if (supportsLicense(licKey, type))
                {
                    result = new QLicenseContextValidationResult(licKey, true);
                }
                else
                {
                    result = new QLicenseContextValidationResult(getIllegalLicenseKey(), false);
                }
            }
            return result;
        }

        /// <summary>
        /// Stores the token only if it is non-null and not yet disposed; passing null or a disposed
        /// token clears the field, which turns the bypass off.
        /// </summary>
        internal static void Disable(QDevSuiteProductDevMode devSuiteProductDevMode)
        {
            if ((devSuiteProductDevMode != null) && !devSuiteProductDevMode.IsDisposed)
            {
                QDevSuiteLicenseProvider.devSuiteProductDevMode = devSuiteProductDevMode;
            }
            else
            {
                QDevSuiteLicenseProvider.devSuiteProductDevMode = null;
            }
        }

        /// <summary>
        /// Disposing the token, rather than only clearing the field, also makes any other reference
        /// to it report IsDisposed.
        /// </summary>
        internal static void Enable()
        {
            if (QDevSuiteLicenseProvider.devSuiteProductDevMode != null)
            {
                QDevSuiteLicenseProvider.devSuiteProductDevMode.Dispose();
                QDevSuiteLicenseProvider.devSuiteProductDevMode = null;
            }
        }
        private static bool supportsLicense(string licKey, Type type)
        {
            string typeKey = getValue(type);
            return typeKey == licKey;
        }

        private static string getValue(Type type)
        {
            // The key depends only on the formatted resource string and the type's full name,
            // formatted with the invariant culture so it does not vary by machine locale.
            return CreateHash(QDevSuiteRunTime.GetInternalResourceString("QNinerMessage02", type.FullName.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        private static string getIllegalLicenseKey()
        {
            return "ILLEGAL";
        }

        /// <summary>
        /// Any failure opening or reading isolated storage is swallowed and returns null, which
        /// GetLicense treats as the NoLicx state.
        /// </summary>
        private static QDevSuiteTrialInformation GetCachedTrialInformation()
        {
            try
            {
                QIsolatedStorageFileCache cacher = new QIsolatedStorageFileCache(typeof(QControl).Assembly);
                return cacher.Read((IsolatedStorageFile)null);
            }
            catch
            {
                return null;
            }
        }

        private static QDevSuiteLicenseFileContent GetDesignTimeLicenseFileContents()
        {
            QDevSuiteLicenseFile licenseFile = new QDevSuiteLicenseFile(QConstants.DevSuiteProductInfo.ProductNameInternal);
            QDevSuiteLicenseFileContent licenseFileContents = licenseFile.Read();
            if (licenseFileContents != null)
            {
                // Stamps the file contents with this assembly's version before GetLicense reads
                // Access and Owner from them.
                licenseFileContents.SetProductData(QConstants.DevSuiteFileVersion, Assembly.GetAssembly(typeof(QDevSuiteLicenseProvider)).GetName().Version);
            }
            return licenseFileContents;
        }

        private static string CreateHash(string value)
        {
            // Encoding.Unicode is UTF-16 little-endian, so the same text always gives the same
            // 64-byte digest and the same 88-character Base64 string.
            byte[] bytes = Encoding.Unicode.GetBytes(value);
            SHA512Managed hashAlgorithm = new SHA512Managed();
            byte[] hash = hashAlgorithm.ComputeHash(bytes);
            string result = Convert.ToBase64String(hash);
            return result;
        }

        private static bool IsFormDesignerProcess()
        {
            Process proc = Process.GetCurrentProcess();
            if (proc != null)
            {
                // Lowercasing before hashing makes the match ignore the case of the process name.
                if ((proc.ProcessName != null) && (CreateHash(proc.ProcessName.ToLower()) == QDevSuiteRunTime.GetInternalResourceString("QNinerMessage03")))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shared by every provider instance; Disable sets it, and Enable disposes and clears it.
        /// </summary>
        private static QDevSuiteProductDevMode devSuiteProductDevMode = null;
    }

    /// <summary>
    /// License returned by GetLicense, holding the key, a validity flag, an optional trial
    /// exception and a feature marker that the dialog reads.
    /// </summary>
    internal sealed class QLicenseContextValidationResult : License
    {
        private string licenseKey;
        private QDevSuiteTrialLicenseExpiredException licenseException;
        private bool isValid;
        private QLicenseContextValidationResultFeature feature = QLicenseContextValidationResultFeature.None;

        public QLicenseContextValidationResult(string licenseKey, bool isValid)
        {
            this.licenseKey = licenseKey;
            this.isValid = isValid;
        }

        public bool IsPreActionNeeded
        {
            get
            {
                // True for any invalid result and for any valid one carrying a feature; for
                // example, a valid owner license with DevSuiteLifeTimeDeveloperLicense returns
                // true.
                return (this.feature != QLicenseContextValidationResultFeature.None) || !this.isValid;
            }
        }

        public bool IsValid
        {
            get
            {
                return this.isValid;
            }
        }

        public QLicenseContextValidationResultFeature Feature
        {
            get
            {
                return this.feature;
            }
            set
            {
                this.feature = value;
            }
        }

        public QDevSuiteTrialLicenseExpiredException LicenseException
        {
            get
            {
                return this.licenseException;
            }
            set
            {
                // A non-null exception overwrites any earlier feature with TrialLicense; assigning
                // null leaves the current feature as it was.
                if (value != null)
                {
                    this.feature = QLicenseContextValidationResultFeature.TrialLicense;
                }
                this.licenseException = value;
            }
        }

        public override string LicenseKey
        {
            get
            {
                return this.licenseKey;
            }
        }

        /// <summary>
        /// Clears the key and validity only; Feature and LicenseException keep their values.
        /// </summary>
        public override void Dispose()
        {
            this.licenseKey = null;
            this.isValid = false;
        }
    }

    /// <summary>
    /// Carries the trial state, usage mode, cached trial record, license file contents and
    /// countdown from GetLicense to the licensing dialog.
    /// </summary>
    internal class QDevSuiteTrialLicenseExpiredException : LicenseException
    {
        private QDevSuiteTrialLicenseExpiredState state;
        private LicenseUsageMode usageMode;
        private QDevSuiteTrialInformation trialInformation;
        private DateTime expiredDateTime;
        private QDevSuiteLicenseFileContent licenseFileContent;
        /// <summary>
        /// Seconds the dialog keeps OK disabled; the private ShowForm starts its timer only when
        /// this is above zero.
        /// </summary>
        private int countDownSeconds;
        private bool fatal;

        internal QDevSuiteTrialLicenseExpiredException(Type type, object instance, QDevSuiteTrialLicenseExpiredState state, LicenseUsageMode usageMode, QDevSuiteTrialInformation trialInformation, QDevSuiteLicenseFileContent licenseFileContent, int countDownSeconds)
            : base(type, instance)
        {
            this.state = state;
            this.usageMode = usageMode;
            this.trialInformation = trialInformation;
            this.licenseFileContent = licenseFileContent;
            this.countDownSeconds = countDownSeconds;
        }

        internal QDevSuiteTrialLicenseExpiredState State
        {
            get
            {
                return this.state;
            }
        }

        internal QDevSuiteTrialInformation TrialInformation
        {
            get
            {
                return this.trialInformation;
            }
        }

        internal QDevSuiteLicenseFileContent LicenseFileContent
        {
            get
            {
                return this.licenseFileContent;
            }
        }

        internal LicenseUsageMode UsageMode
        {
            get
            {
                return this.usageMode;
            }
        }

        internal int CountDownSeconds
        {
            get
            {
                return this.countDownSeconds;
            }
        }

        internal DateTime ExpiredDateTime
        {
            get
            {
                return this.expiredDateTime;
            }
        }

        internal bool Fatal
        {
            get
            {
                return this.fatal;
            }
        }
    }
}
