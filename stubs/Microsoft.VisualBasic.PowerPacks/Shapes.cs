// Stand-in for Microsoft.VisualBasic.PowerPacks, which no registry serves here: a ShapeContainer
// that draws its shapes, and the one shape Form2 uses, a line. Only the members Form2 calls.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
	/// <summary>
	/// A shape drawn by the ShapeContainer that holds it.
	/// </summary>
	public abstract class Shape
	{
		public string Name { get; set; }

		internal abstract void Draw(Graphics graphics);
	}

	/// <summary>
	/// A line from (X1, Y1) to (X2, Y2), in the container's coordinates.
	/// </summary>
	public class LineShape : Shape
	{
		public int X1 { get; set; }
		public int Y1 { get; set; }
		public int X2 { get; set; }
		public int Y2 { get; set; }

		internal override void Draw(Graphics graphics)
		{
			graphics.DrawLine(Pens.Black, X1, Y1, X2, Y2);
		}
	}

	public class ShapeCollection : Collection<Shape>
	{
		public void AddRange(Shape[] shapes)
		{
			foreach (Shape shape in shapes)
			{
				Add(shape);
			}
		}
	}

	/// <summary>
	/// The control that the shapes of a form are drawn on.
	/// </summary>
	public class ShapeContainer : UserControl
	{
		private ShapeCollection m_oShapes = new ShapeCollection();

		public ShapeCollection Shapes
		{
			get { return m_oShapes; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (Shape shape in m_oShapes)
			{
				shape.Draw(e.Graphics);
			}
		}
	}
}
