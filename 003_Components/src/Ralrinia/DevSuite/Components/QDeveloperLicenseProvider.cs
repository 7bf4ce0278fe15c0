using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components {
	/// <summary>
	/// Licensing provider. This class is used internally to set the current licensegrant.
	/// </summary>
	internal sealed class QDeveloperLicenseProvider {
		#region constructor
		public QDeveloperLicenseProvider() {
		
		}
		#endregion
		#region internal methods
		/// <summary>
		/// Internal method to set the current grant being used by the suite.
		/// </summary>
		/// <param name="grant"></param>
		internal static void SetCurrentDeveloperLicenseGrant(QDeveloperLicenseGrant grant) {
			// A null or already disposed grant clears the current grant instead of being stored.
			if(grant != null && !grant.IsDisposed) {
				m_oCurrentGrant = grant;
			}
			else {
				m_oCurrentGrant = null;
			}
		}
		/// <summary>
		/// Internal method to cleanup allocated memory when the application closes.
		/// </summary>
		internal static void DisposeCurrentDeveloperLicenseGrant() {
			// Disposes the grant and clears the reference, so a second call does nothing.
			if(m_oCurrentGrant != null) {
				m_oCurrentGrant.Dispose();
				m_oCurrentGrant = null;
			}
		}
		#endregion
		#region variables
		private static QDeveloperLicenseGrant m_oCurrentGrant = null;
		#endregion

	}
}
