using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// A menu bar that holds its controls where they are placed; docked Top by default.
	/// </summary>
	public class QMainMenu : Control, ISupportInitialize
	{
		private Guid m_oPersistGuid;

		public QMainMenu()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
			Dock = DockStyle.Top;
		}

		/// <summary>
		/// Identifies the menu when its layout is persisted.
		/// </summary>
		public Guid PersistGuid
		{
			get { return m_oPersistGuid; }
			set { m_oPersistGuid = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
