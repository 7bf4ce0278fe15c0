/*
 * Keeps a per-assembly expiration record in isolated storage under a fixed file name. Update opens
 * the assembly's store and loads the encrypted record through GetExpirationData. It then creates a
 * new Qdscj on first use, or advances the existing one with the current assembly version, before
 * writing it back and closing the store.
 */
using System;
using System.Reflection;
using System.IO.IsolatedStorage;

namespace Ralrinia.DevSuite.Components
{
	public sealed class Qdsbe
	{
		private Assembly runtimeAssembly;

		public Qdsbe(Assembly runtimeAssembly)
		{
			this.runtimeAssembly = runtimeAssembly;
		}

		public void Update()
		{
			AssemblyName runtimeAssemblyName = runtimeAssembly.GetName();
			IsolatedStorageFile isf = null;
			isf = QIsolatedStorageHelper.GetStore(runtimeAssembly);
			Qdscj ei = GetExpirationData(isf);
			if (ei == null)
			{
				ei = new Qdscj(runtimeAssemblyName.Name, runtimeAssemblyName.Version, DateTime.Now);
			}
			else
			{
				ei.Update(runtimeAssemblyName.Version);
			}
			try
			{
				QIsolatedStorageHelper.WriteFile("__QDEVSUITEEXPIRATIONINFO", ei.GetBytes(), isf);
			}
			finally
			{
				if (isf != null)
				{
					isf.Close();
				}
			}
		}

		/// <summary>
		/// When isf is null, the method opens and closes its own store; a store passed in is left
		/// open for the caller. Read errors propagate, but a record that can't be decoded yields
		/// null, so Update starts a fresh one.
		/// </summary>
		public Qdscj GetExpirationData(IsolatedStorageFile isf)
		{
			Qdscj result = null;
			byte[] expirationInformationData = null;
			bool closeIsolatedStorage = false;
			IsolatedStorageFile currentIsf = null;
			try
			{
				if (isf == null)
				{
					closeIsolatedStorage = true;
					currentIsf = QIsolatedStorageHelper.GetStore(runtimeAssembly);
				}
				else
				{
					currentIsf = isf;
				}
				expirationInformationData = QIsolatedStorageHelper.ReadFile("__QDEVSUITEEXPIRATIONINFO", currentIsf);
			}
			catch
			{
				if (closeIsolatedStorage && currentIsf != null)
				{
					currentIsf.Close();
				}
				throw;
			}
			if ((expirationInformationData != null && expirationInformationData.Length > 0))
			{
				try
				{
					result = new Qdscj(expirationInformationData);
				}
				catch
				{
					result = null;
				}
			}
			if (closeIsolatedStorage && currentIsf != null)
			{
				currentIsf.Close();
			}
			return result;
		}
	}
}
