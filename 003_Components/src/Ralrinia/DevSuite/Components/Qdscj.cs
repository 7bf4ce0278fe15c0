/*
 * Holds one assembly's trial expiration state and converts it to and from an encrypted byte form.
 * Update recalculates the expiration date on each access from the access count, the assembly
 * version, and whether today falls before the stored dates. GetBytes and Load must write and read
 * the fields in the same order, or stored records will no longer load.
 */
using System;
using System.IO;

namespace Ralrinia.DevSuite.Components
{
	public sealed class Qdscj
	{
		private int formatVersion;
		private string assemblyName;
		private DateTime expirationDate;
		private Version originalAssemblyVersion;
		private Version lastAssemblyVersion;
		private DateTime creationDate;
		private DateTime lastAccessDate;
		private int accessCount;

		public Qdscj(byte[] data)
		{
			Load(data);
		}

		/// <summary>
		/// accessCount starts at 0, so the Update call takes its first branch: expiration becomes
		/// now plus 30 days and accessCount ends at 1.
		/// </summary>
		public Qdscj(string assemblyName, Version runtimeAssemblyVersion, DateTime expirationInformationCreation)
		{
			formatVersion = 0;
			this.assemblyName = assemblyName;
			originalAssemblyVersion = runtimeAssemblyVersion;
			creationDate = expirationInformationCreation;
			lastAssemblyVersion = runtimeAssemblyVersion;
			lastAccessDate = expirationInformationCreation;
			accessCount = 0;
			Update(runtimeAssemblyVersion);
		}

		public DateTime ExpirationDate
		{
			get
			{
				return expirationDate;
			}
		}
		/// <summary>
		/// Compares dates only, so an expiration date on the 10th reads as expired from the 11th
		/// onward.
		/// </summary>
		public bool IsExpired
		{
			get
			{
				return DateTime.Now.Date > expirationDate.Date;
			}
		}
		public bool IsTimeLapse
		{
			get
			{
				return (DateTime.Now.Date < creationDate.Date || DateTime.Now.Date < lastAccessDate.Date);
			}
		}

		public void UpdateAccessNumber()
		{
			accessCount = accessCount + 1;
		}

		public void Update(Version runtimeAssemblyVersion)
		{
			DateTime now = DateTime.Now;
			// A first access or a newer assembly version grants 30 days from now. Otherwise, if
			// today falls before the creation or last access date, creation resets to now and 30
			// days are granted. If the record is already expired, 2 more days are given: expired
			// on day 30 and accessed on day 31, it now expires on day 33.
			if ((accessCount == 0) || (runtimeAssemblyVersion > lastAssemblyVersion))
			{
				expirationDate = now.Add(new TimeSpan(30, 0, 0, 0, 0));
			}
			else
			{
				if (IsTimeLapse)
				{
					creationDate = now;
					expirationDate = now.Add(new TimeSpan(30, 0, 0, 0, 0));
				}
				else
				{
					if (IsExpired)
					{
						expirationDate = now.Add(new TimeSpan(2, 0, 0, 0, 0));
					}
				}
			}
			lastAccessDate = now;
			lastAssemblyVersion = runtimeAssemblyVersion;
			UpdateAccessNumber();
		}

		public byte[] GetBytes()
		{
			MemoryStream dataStream = new MemoryStream();
			QStreamHelper.Write(formatVersion, dataStream);
			QStreamHelper.Write(assemblyName, dataStream);
			QStreamHelper.Write(expirationDate, dataStream);
			QStreamHelper.Write(originalAssemblyVersion, dataStream);
			QStreamHelper.Write(creationDate, dataStream);
			QStreamHelper.Write(lastAssemblyVersion, dataStream);
			QStreamHelper.Write(lastAccessDate, dataStream);
			QStreamHelper.Write(accessCount, dataStream);
			// Rewinds the stream, which sits at its end after writing, so Read copies the whole
			// buffer.
			dataStream.Position = 0;
			byte[] data = new byte[dataStream.Length];
			dataStream.Read(data, 0, data.Length);
			return QLicenseCrypto.Instance.Encrypt(data);
		}

		private void Load(byte[] data)
		{
			byte[] decryptedData = QLicenseCrypto.Instance.Decrypt(data);
			MemoryStream dataStream = new MemoryStream(decryptedData);
			formatVersion = QStreamHelper.ReadInt32(dataStream);
			assemblyName = QStreamHelper.ReadString(dataStream);
			expirationDate = QStreamHelper.ReadDateTime(dataStream);
			originalAssemblyVersion = QStreamHelper.ReadVersion(dataStream);
			creationDate = QStreamHelper.ReadDateTime(dataStream);
			lastAssemblyVersion = QStreamHelper.ReadVersion(dataStream);
			lastAccessDate = QStreamHelper.ReadDateTime(dataStream);
			accessCount = QStreamHelper.ReadInt32(dataStream);
		}
	}
}
