using System;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.IO;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QIsolatedStorageHelper
    {
        public static IsolatedStorageFile GetStore(Assembly assembly)
        {
            byte[] publicKey = assembly.GetName().GetPublicKey();
            StrongName requester = new StrongName(new StrongNamePublicKeyBlob(publicKey), assembly.GetName().Name, new Version(0, 0, 0, 0));
            object[] hostEvidence = new object[]
            {
                requester,
                new Zone(SecurityZone.MyComputer)
            };
            Evidence evidence = new Evidence(hostEvidence, null);
            // User | Assembly scope with StrongName as the assembly evidence type means the
            // StrongName evidence built above chooses the store, not the assembly's location.
            IsolatedStorageFile result = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, (Evidence)null, (Type)null, evidence, typeof(StrongName));
            return result;
        }

        public static byte[] ReadFile(string fileName, IsolatedStorageFile store)
        {
            // GetFileNames treats its argument as a search pattern. Null comes back when no file
            // matches or when the name matches several files.
            if (store.GetFileNames(fileName).Length != 1)
            {
                return null;
            }
            IsolatedStorageFileStream isolatedStorageFileStream = null;
            byte[] result;
            try
            {
                isolatedStorageFileStream = new IsolatedStorageFileStream(fileName, FileMode.Open, FileAccess.Read, store);
                byte[] array = new byte[isolatedStorageFileStream.Length];
                isolatedStorageFileStream.Read(array, 0, array.Length);
                result = array;
            }
            finally
            {
                if (isolatedStorageFileStream != null)
                {
                    isolatedStorageFileStream.Close();
                }
            }
            return result;
        }

        public static void WriteFile(string fileName, byte[] data, IsolatedStorageFile store)
        {
            IsolatedStorageFileStream isolatedStorageFileStream = null;
            try
            {
                // FileMode.Create replaces an existing file, so afterwards the file holds only the
                // new bytes.
                isolatedStorageFileStream = new IsolatedStorageFileStream(fileName, FileMode.Create, FileAccess.Write, store);
                isolatedStorageFileStream.Write(data, 0, data.Length);
            }
            finally
            {
                if (isolatedStorageFileStream != null)
                {
                    isolatedStorageFileStream.Close();
                }
            }
        }
    }
}
