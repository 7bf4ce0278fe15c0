using System;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// A panel whose background is the colour its colour scheme gives for the scheme in force.
	/// </summary>
	public class QPanel : Panel
	{
		private QColorScheme m_oColorScheme = new QColorScheme();

		public QPanel()
		{
			m_oColorScheme.ColorsChanged += new EventHandler(ColorScheme_ColorsChanged);
			BackColor = m_oColorScheme.PanelBackground1.Current;
		}

		public QColorScheme ColorScheme
		{
			get { return m_oColorScheme; }
		}

		private void ColorScheme_ColorsChanged(object sender, EventArgs e)
		{
			BackColor = m_oColorScheme.PanelBackground1.Current;
		}
	}
}
