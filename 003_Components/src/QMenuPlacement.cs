/*
 * Holds the bounds, a QRelativePositions value and a QCommandDirections value for a menu, all
 * read-only after construction.
 */
using System.Drawing;
using Ralrinia.DevSuite.Components;

internal class QMenuPlacement
{
	private Rectangle bounds;

	private QRelativePositions position;

	private QCommandDirections direction;

	public QMenuPlacement(Rectangle bounds, QRelativePositions position, QCommandDirections direction)
	{
		this.bounds = bounds;
		this.position = position;
		this.direction = direction;
	}

	public Rectangle Bounds
	{
		get
		{
			return this.bounds;
		}
	}

	public QRelativePositions Position
	{
		get
		{
			return this.position;
		}
	}

	public QCommandDirections Direction
	{
		get
		{
			return this.direction;
		}
	}
}
