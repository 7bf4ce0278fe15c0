using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// One colour of a control, kept per colour scheme. The colour of the scheme in force
	/// (QGlobalColorSchemeManager.CurrentScheme) is the one used; a scheme without its own colour
	/// uses the default.
	/// </summary>
	public class QColorSchemeColor
	{
		private Hashtable m_oColors = new Hashtable();
		private Color m_oDefault;

		internal event EventHandler ColorChanged;

		internal QColorSchemeColor(Color defaultColor)
		{
			m_oDefault = defaultColor;
		}

		/// <summary>
		/// Sets the colour that the named scheme gives; raises the change when fireEvent is true
		/// or the scheme is the one in force.
		/// </summary>
		public void SetColor(string colorScheme, Color color, bool fireEvent)
		{
			m_oColors[colorScheme] = color;
			if ((fireEvent || colorScheme == QGlobalColorSchemeManager.CurrentScheme) && ColorChanged != null)
			{
				ColorChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The colour of the scheme in force.
		/// </summary>
		internal Color Current
		{
			get
			{
				object color = m_oColors[QGlobalColorSchemeManager.CurrentScheme];
				return color == null ? m_oDefault : (Color)color;
			}
		}
	}

	/// <summary>
	/// The colours of a panel or docking window, each kept per colour scheme.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class QColorScheme
	{
		private QColorSchemeColor m_oPanelBackground1 = new QColorSchemeColor(SystemColors.Control);
		private QColorSchemeColor m_oDockingWindowBackground1 = new QColorSchemeColor(SystemColors.Control);

		internal event EventHandler ColorsChanged
		{
			add
			{
				m_oPanelBackground1.ColorChanged += value;
				m_oDockingWindowBackground1.ColorChanged += value;
			}
			remove
			{
				m_oPanelBackground1.ColorChanged -= value;
				m_oDockingWindowBackground1.ColorChanged -= value;
			}
		}

		public QColorSchemeColor PanelBackground1
		{
			get { return m_oPanelBackground1; }
		}

		public QColorSchemeColor DockingWindowBackground1
		{
			get { return m_oDockingWindowBackground1; }
		}
	}

	/// <summary>
	/// Holds which colour scheme is in force for every control of the application.
	/// </summary>
	public class QGlobalColorSchemeManager : Component
	{
		/// <summary>
		/// The scheme the designer's colours were set for, so they show as designed.
		/// </summary>
		internal static string CurrentScheme = "VistaBlack";

		public QGlobalColorSchemeManager(IContainer container)
		{
			container.Add(this);
		}
	}
}
