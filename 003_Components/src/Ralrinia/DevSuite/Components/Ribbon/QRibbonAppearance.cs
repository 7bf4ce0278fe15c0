using System.ComponentModel;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components.Ribbon
{
	/// <summary>
	/// How a ribbon is painted.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class QRibbonAppearance
	{
		private Control m_oOwner;
		private QColorStyle m_eBackgroundStyle = QColorStyle.Gradient;

		internal QRibbonAppearance(Control owner)
		{
			m_oOwner = owner;
		}

		public QColorStyle BackgroundStyle
		{
			get { return m_eBackgroundStyle; }
			set
			{
				m_eBackgroundStyle = value;
				m_oOwner.Invalidate();
			}
		}
	}
}
