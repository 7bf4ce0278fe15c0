/*
 * Holds layout and colour values as plain fields, each read through a parameterless getter and
 * written through a one-argument setter, with no checks or side effects. Setters share letters and
 * differ only by parameter type, so b(int), b(QRange), b(Rectangle) and b(Color) each write a
 * different field. No getter shares its letter with the setter of the same field.
 */
using System.Drawing;

namespace Ralrinia.DevSuite.Components
{
	internal class Qdsaj : Qdse
	{
		private int primaryNumber;

		private QRange firstRange;

		private QRange secondRange;

		private QRange thirdRange;

		private QRange fourthRange;

		private QRange fifthRange;

		private bool flag;

		private Rectangle firstBounds;

		private int secondaryNumber;

		private Rectangle secondBounds;

		private Rectangle thirdBounds;

		private Rectangle fourthBounds;

		private Color firstColor;

		private Color secondColor;

		private Color thirdColor;

		private Color fourthColor;

		private Color fifthColor;

		private Color sixthColor;

		private Color seventhColor;

		/// <summary>
		/// Starts primaryNumber at 1 and all five ranges and the last three bounds at Empty;
		/// firstBounds, secondaryNumber, flag and all colours keep their type defaults.
		/// </summary>
		public Qdsaj()
		{
			this.primaryNumber = 1;
			this.firstRange = QRange.Empty;
			this.secondRange = QRange.Empty;
			this.thirdRange = QRange.Empty;
			this.fourthRange = QRange.Empty;
			this.fifthRange = QRange.Empty;
			this.secondBounds = Rectangle.Empty;
			this.thirdBounds = Rectangle.Empty;
			this.fourthBounds = Rectangle.Empty;
		}

		public int s()
		{
			return this.primaryNumber;
		}

		/// <summary>
		/// Writes primaryNumber; a(int) writes secondaryNumber instead.
		/// </summary>
		public void b(int value)
		{
			this.primaryNumber = value;
		}

		public QRange n()
		{
			return this.secondRange;
		}

		public void c(QRange value)
		{
			this.secondRange = value;
		}

		/// <summary>
		/// firstRange is read by q and written by e, not by the a/b pair used for thirdRange.
		/// </summary>
		public QRange q()
		{
			return this.firstRange;
		}

		public void e(QRange value)
		{
			this.firstRange = value;
		}

		public QRange a()
		{
			return this.thirdRange;
		}

		public void b(QRange value)
		{
			this.thirdRange = value;
		}

		public QRange f()
		{
			return this.fourthRange;
		}

		public void a(QRange value)
		{
			this.fourthRange = value;
		}

		public QRange c()
		{
			return this.fifthRange;
		}

		public void d(QRange value)
		{
			this.fifthRange = value;
		}

		public bool h()
		{
			return this.flag;
		}

		public void a(bool value)
		{
			this.flag = value;
		}

		public Rectangle l()
		{
			return this.firstBounds;
		}

		public void d(Rectangle value)
		{
			this.firstBounds = value;
		}

		/// <summary>
		/// Getter for secondaryNumber; its setter is a(int), not b(int), which writes
		/// primaryNumber.
		/// </summary>
		public int e()
		{
			return this.secondaryNumber;
		}

		public void a(int value)
		{
			this.secondaryNumber = value;
		}

		public Rectangle o()
		{
			return this.secondBounds;
		}

		/// <summary>
		/// a(Rectangle) writes secondBounds, while firstBounds is set through d(Rectangle).
		/// </summary>
		public void a(Rectangle value)
		{
			this.secondBounds = value;
		}

		public Rectangle d()
		{
			return this.thirdBounds;
		}

		public void b(Rectangle value)
		{
			this.thirdBounds = value;
		}

		public Rectangle m()
		{
			return this.fourthBounds;
		}

		public void c(Rectangle value)
		{
			this.fourthBounds = value;
		}

		public Color p()
		{
			return this.firstColor;
		}

		public void d(Color value)
		{
			this.firstColor = value;
		}

		public Color g()
		{
			return this.secondColor;
		}

		public void f(Color value)
		{
			this.secondColor = value;
		}

		public Color i()
		{
			return this.thirdColor;
		}

		public void g(Color value)
		{
			this.thirdColor = value;
		}

		public Color j()
		{
			return this.fourthColor;
		}

		public void a(Color value)
		{
			this.fourthColor = value;
		}

		public Color r()
		{
			return this.fifthColor;
		}

		public void b(Color value)
		{
			this.fifthColor = value;
		}

		/// <summary>
		/// b() returns sixthColor, while b(Color) writes fifthColor.
		/// </summary>
		public Color b()
		{
			return this.sixthColor;
		}

		public void c(Color value)
		{
			this.sixthColor = value;
		}

		public Color k()
		{
			return this.seventhColor;
		}

		/// <summary>
		/// This is the only setter for seventhColor, which is read back through k.
		/// </summary>
		public void e(Color value)
		{
			this.seventhColor = value;
		}
	}
}
