/*
 * Tracks only whether the grant was disposed, and the finalizer sets the same flag when Dispose
 * was never called.
 */
using System;

namespace Ralrinia.DevSuite.Components
{
	internal sealed class QDeveloperLicenseGrant : IDisposable
	{
		private bool m_bDisposed = false;
		internal QDeveloperLicenseGrant() {}
		internal bool IsDisposed {get {
										   return m_bDisposed;
									   }}
		public void Dispose()
		{
			m_bDisposed = true;
			// After an explicit Dispose, the finalizer will not run again.
			GC.SuppressFinalize(this);
		}
		~QDeveloperLicenseGrant()
		{
			Dispose();
		}
	}
}
