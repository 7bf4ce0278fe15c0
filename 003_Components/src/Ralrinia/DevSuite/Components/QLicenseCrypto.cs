/*
 * Encrypts and decrypts license bytes with DES in ECB mode with PKCS7 padding, through one shared
 * instance. The Instance property creates that instance on first use, from key material that
 * SplitKeyMaterial splits into an 8-byte key and an 8-byte IV. Encrypt and Decrypt push the whole
 * input through a CryptoStream into memory and return the result. Decrypt returns null when it
 * catches a not-supported or argument error. Bytes written with one key material can be read back
 * only with the same key material.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QLicenseCrypto : IDisposable
    {
        private DES des;
        private ICryptoTransform encryptor;
        private ICryptoTransform decryptor;
        /// <summary>
        /// Created on first use by EnsureInstance and never reassigned afterwards.
        /// </summary>
        private static QLicenseCrypto instance;
        internal QLicenseCrypto(byte[] key, byte[] iv)
        {
            this.Initialize(key, iv);
        }

        private void Initialize(byte[] key, byte[] iv)
        {
            this.des = new DESCryptoServiceProvider();
            this.des.Mode = CipherMode.ECB;
            this.des.Padding = PaddingMode.PKCS7;
            // Both transforms are created once here and shared by every later Encrypt and Decrypt
            // call.
            this.encryptor = this.des.CreateEncryptor(key, iv);
            this.decryptor = this.des.CreateDecryptor(key, iv);
        }

        internal static QLicenseCrypto Instance
        {
            get
            {
                EnsureInstance();
                return instance;
            }
        }

        private static void EnsureInstance()
        {
            if (instance == null)
            {
                object o = SplitKeyMaterial("");
                // Element 0 of the returned pair becomes the key and element 1 becomes the IV.
                ArrayList arrayList = (ArrayList)((object[])o)[0];
                ArrayList arrayList2 = (ArrayList)((object[])o)[1];
                instance = new QLicenseCrypto((byte[])arrayList.ToArray(typeof(byte)), (byte[])arrayList2.ToArray(typeof(byte)));
            }
        }

        public byte[] Encrypt(byte[] data)
        {
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, this.encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(data, 0, data.Length);
            // FlushFinalBlock writes the last padded block. Reading before it would leave up to 8
            // bytes missing. The output is the input length rounded up to the next multiple of 8,
            // so 20 bytes become 24 and 16 become 24.
            cryptoStream.FlushFinalBlock();

            byte[] b = new byte[(int)memoryStream.Length];
            // Rewinds so the copy starts at the first encrypted byte.
            memoryStream.Position = 0;
            memoryStream.Read(b, 0, (int)memoryStream.Length);

            cryptoStream.Close();
            memoryStream.Close();
            return b;
        }

        public byte[] Decrypt(byte[] data)
        {
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, this.decryptor, CryptoStreamMode.Write);
                cryptoStream.Write(data, 0, data.Length);
                // Processes the final block and removes the PKCS7 padding from the plain output.
                cryptoStream.FlushFinalBlock();
                cryptoStream.Close();
                memoryStream.Close();
            }
            catch (NotSupportedException)
            {
                return null;
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            // MemoryStream.ToArray still returns the contents after Close, which is why this call
            // can follow the Close calls above.
            return memoryStream.ToArray();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the two transforms only when called from Dispose, not from the finalizer.
        /// </summary>
        private  void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((IDisposable)this.decryptor).Dispose();
                ((IDisposable)this.encryptor).Dispose();
            }
        }

        ~QLicenseCrypto()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Reads exactly the first 16 characters. Characters at even positions (0, 2, …, 14) go to
        /// the first list and those at odd positions go to the second, each cast to a byte so only
        /// its low 8 bits remain. Example: for characters c0…c15 the key is c0 c2 … c14 and the IV
        /// is c1 c3 … c15.
        /// </summary>
        internal static object SplitKeyMaterial(string keyMaterial)
        {
            string text = keyMaterial;
            ArrayList arrayList = new ArrayList();
            ArrayList arrayList2 = new ArrayList();
            for (int i = 0; i < 16; i++)
            {
                if (i % 2 == 0)
                {
                    arrayList.Add((byte)text[i]);
                }
                else
                {
                    arrayList2.Add((byte)text[i]);
                }
            }
            return new object[]
            {
                arrayList,
                arrayList2
            };
        }
    }
}
