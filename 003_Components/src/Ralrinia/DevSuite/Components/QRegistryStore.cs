/*
 * Stores byte-array values in the registry, under a subkey of LocalMachine\Software named after
 * the product. ReadValue returns null for a missing key or value, and also when opening or reading
 * fails with one of the caught exceptions. WriteValue creates the subkey when needed and lets
 * failures such as missing access rights propagate. DeleteValue does nothing when the key or value
 * is missing. Each method closes the key it opened.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.IO.IsolatedStorage;
using System.Security.Policy;
using System.Security.Permissions;
using Microsoft.Win32;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QRegistryStore
    {
        public static byte[] ReadValue(string productName, string valueName)
        {
            RegistryKey registryKey = null;
            byte[] array;
            try
            {
                // Opened read-only, because only writing and deleting need write access.
                registryKey = Registry.LocalMachine.OpenSubKey("Software\\RALRINIA\\" + productName);
                if (registryKey == null)
                {
                    byte[] result = null;
                    return result;
                }
                object value = registryKey.GetValue(valueName);
                if (value != null)
                {
                    array = (byte[])value;
                    return array;
                }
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
            catch (SecurityException)
            {
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }
            // Reached when the value is absent or when one of the caught exceptions occurred.
            array = null;
            return array;
        }

        public static void WriteValue(byte[] data, string productName, string valueName)
        {
            RegistryKey registryKey = null;
            try
            {
                // CreateSubKey opens the key for writing if it exists and creates it otherwise.
                registryKey = Registry.LocalMachine.CreateSubKey("Software\\RALRINIA\\" + productName);
                // A byte array is stored as a binary registry value.
                registryKey.SetValue(valueName, data);
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }
        }

        public static void DeleteValue(string productName, string valueName)
        {
            RegistryKey registryKey = null;
            try
            {
                registryKey = Registry.LocalMachine.OpenSubKey("Software\\RALRINIA\\" + productName, true);
                if (registryKey != null)
                {
                    // Passing false means deleting an absent value is not an error.
                    registryKey.DeleteValue(valueName, false);
                }
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }
        }
    }
}
