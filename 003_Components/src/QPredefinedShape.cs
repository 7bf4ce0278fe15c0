/*
 * Defines a fixed shape built from a name, size, content rectangle and base shape type, keeping
 * the base shape type in its own field behind the a() overrides.
 */
using Ralrinia.DevSuite.Components;
using Ralrinia.DevSuite.Components.Design;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

[Designer(typeof(QShapeDesigner), typeof(IDesigner))]
internal class QPredefinedShape : QShape
{
	private QBaseShapeType baseShapeType;

	internal QPredefinedShape(string shapeName, QBaseShapeType shapeBaseType, Size size, Rectangle contentBounds)
		: base(true)
	{
		ShapeName = shapeName;
		Size = size;
		ContentBounds = contentBounds;
		BaseShapeType = shapeBaseType;
	}

	/// <summary>
	/// Copies the base state first, then passes this shape to the target's a().
	/// </summary>
	public override void CopyTo(QShape shape, bool option)
	{
		base.CopyTo(shape, option);
		shape.a(this, false, false);
	}

	public override QBaseShapeType a()
	{
		return baseShapeType;
	}

	public override void a(QBaseShapeType value)
	{
		baseShapeType = value;
	}

	/// <summary>
	/// Internal setter for ShapeType.
	/// </summary>
	internal void a(QShapeType shapeType)
	{
		ShapeType = shapeType;
	}
}
