namespace Ralrinia.DevSuite.Components
{
    #region Imports

    using System;

    using Microsoft.Win32;

    #endregion

    #region Helperclass for accessing the local machine

    internal sealed class Qdscy
    {
        /// <summary>
        /// Returns the named value under Software\RALRINIA\&lt;szAppKey&gt; in the machine hive, or
        /// null when the key or value is absent or reading it throws one of the caught exceptions.
        /// </summary>
        public static byte[] GetValue(string szAppKey, string szName)
        {
            RegistryKey regAppRoot = null;

            try
            {
                // Opened read-only; the key is closed in the finally block on every path,
                // including early returns.
                regAppRoot = Registry.LocalMachine.OpenSubKey(@"Software\RALRINIA\" + szAppKey);
                if (regAppRoot == null)
                    return null;
                // The cast below assumes the stored value is binary; a value of another type would
                // throw InvalidCastException, which is not caught here.
                object objValue = regAppRoot.GetValue(szName);
                if (objValue != null)
                    return (byte[])objValue;
            }
            catch (ArgumentNullException) // === name is null.
            {
            }
            catch (ArgumentException)
            {
            }
            catch (ObjectDisposedException) // === The key is closed.
            {
            }
            catch (System.Security.SecurityException) // === User does not have the permissions needed to read the key.
            {
            }
            finally
            {
                if (regAppRoot != null)
                    regAppRoot.Close();
            }
            return null;
        }

        /// <summary>
        /// Creates the key if needed and writes the value; exceptions propagate to the caller,
        /// unlike GetValue.
        /// </summary>
        public static void SetValue(byte[] objValue, string szAppKey, string szName)
        {
            RegistryKey regAppRoot = null;

            try
            {
                regAppRoot = Registry.LocalMachine.CreateSubKey(@"Software\RALRINIA\" + szAppKey);

                regAppRoot.SetValue(szName, objValue);
            }
            finally
            {
                if (regAppRoot != null)
                    regAppRoot.Close();
            }
        }

        /// <summary>
        /// Opens the key writable; a missing key or missing value is ignored, since DeleteValue is
        /// told not to throw.
        /// </summary>
        public static void RemoveValue(string szAppKey, string szName)
        {
            RegistryKey regAppRoot = null;

            try
            {
                regAppRoot = Registry.LocalMachine.OpenSubKey(@"Software\RALRINIA\" + szAppKey, true);

                if (regAppRoot != null)
                    regAppRoot.DeleteValue(szName, false);
            }
            finally
            {
                if (regAppRoot != null)
                    regAppRoot.Close();
            }
        }
    }

    #endregion
}
