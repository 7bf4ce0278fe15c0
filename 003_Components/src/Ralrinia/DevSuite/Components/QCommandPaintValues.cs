/*
 * A plain holder of paint settings: twenty-two colours, three ints, three sizes, a StringFormat
 * and a Font. Each sits behind a get/set property with no checks and no change notification, and
 * the class computes nothing itself.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
#pragma warning disable 1591

	/// <summary>
	/// Keeps references to the StringFormat and Font it is given and neither creates nor disposes
	/// them, so their lifetime stays with whoever sets them. Both are null until set.
	/// </summary>
	internal class QCommandPaintValues
	{

		/// <summary>
		/// Colour fields start as Color.Empty until assigned.
		/// </summary>
		private Color color1;

		private Color color2;

		private Color color3;

		private Color color4;

		private Color color5;

		private Color color6;

		private Color color7;

		private Color color8;

		private Color color9;

		private Color color10;

		private Color color11;

		private Color color12;

		private Color color13;

		private Color color14;

		private Color color15;

		private Color color16;

		private Color color17;

		private Color color18;

		private Color color19;

		private Color color20;

		private Color color21;

		private Color color22;

		/// <summary>
		/// Starts at 0, as does value2.
		/// </summary>
		private int value1;

		private StringFormat stringFormat;

		private Font font;

		/// <summary>
		/// Sizes start at Size.Empty, 0 by 0.
		/// </summary>
		private Size size1;

		private Size size2;

		private Size size3;

		private int value2;

		/// <summary>
		/// The only field with a non-default start: -1 rather than 0, so code reading Value3 before
		/// it is set sees -1.
		/// </summary>
		private int value3 = -1;

		public QCommandPaintValues()
		{
		}

		public Color Color1
		{
			get { return this.color1; }
			set { this.color1 = value; }
		}

		public Color Color2
		{
			get { return this.color2; }
			set { this.color2 = value; }
		}

		public Color Color3
		{
			get { return this.color3; }
			set { this.color3 = value; }
		}

		public Color Color4
		{
			get { return this.color4; }
			set { this.color4 = value; }
		}

		public Color Color5
		{
			get { return this.color5; }
			set { this.color5 = value; }
		}

		public Color Color6
		{
			get { return this.color6; }
			set { this.color6 = value; }
		}

		public Color Color7
		{
			get { return this.color7; }
			set { this.color7 = value; }
		}

		public Color Color8
		{
			get { return this.color8; }
			set { this.color8 = value; }
		}

		public Color Color9
		{
			get { return this.color9; }
			set { this.color9 = value; }
		}

		public Color Color10
		{
			get { return this.color10; }
			set { this.color10 = value; }
		}

		public Color Color11
		{
			get { return this.color11; }
			set { this.color11 = value; }
		}

		public Color Color12
		{
			get { return this.color12; }
			set { this.color12 = value; }
		}

		public Color Color13
		{
			get { return this.color13; }
			set { this.color13 = value; }
		}

		public Color Color14
		{
			get { return this.color14; }
			set { this.color14 = value; }
		}

		/// <summary>
		/// From here the properties are declared out of numeric order, but each ColorN reads and
		/// writes the field with the same number, here color18.
		/// </summary>
		public Color Color18
		{
			get { return this.color18; }
			set { this.color18 = value; }
		}

		public Color Color16
		{
			get { return this.color16; }
			set { this.color16 = value; }
		}

		public Color Color17
		{
			get { return this.color17; }
			set { this.color17 = value; }
		}

		/// <summary>
		/// Declared after Color17; order has no effect, since every property stands alone.
		/// </summary>
		public Color Color15
		{
			get { return this.color15; }
			set { this.color15 = value; }
		}

		public Color Color20
		{
			get { return this.color20; }
			set { this.color20 = value; }
		}

		public Color Color21
		{
			get { return this.color21; }
			set { this.color21 = value; }
		}

		public Color Color22
		{
			get { return this.color22; }
			set { this.color22 = value; }
		}

		public Color Color19
		{
			get { return this.color19; }
			set { this.color19 = value; }
		}

		public int Value1
		{
			get { return this.value1; }
			set { this.value1 = value; }
		}

		/// <summary>
		/// A null value is accepted; nothing here checks it.
		/// </summary>
		public StringFormat StringFormat
		{
			get { return this.stringFormat; }
			set { this.stringFormat = value; }
		}

		public Font Font
		{
			get { return this.font; }
			set { this.font = value; }
		}

		public int Value2
		{
			get { return this.value2; }
			set { this.value2 = value; }
		}

		/// <summary>
		/// Returns -1 until set, unlike Value1 and Value2.
		/// </summary>
		public int Value3
		{
			get { return this.value3; }
			set { this.value3 = value; }
		}

		public Size Size1
		{
			get { return this.size1; }
			set { this.size1 = value; }
		}

		public Size Size2
		{
			get { return this.size2; }
			set { this.size2 = value; }
		}

		public Size Size3
		{
			get { return this.size3; }
			set { this.size3 = value; }
		}
	}

}
