/*
 * Toolbar painter that adds no behavior of its own. The constructor hands a new Qdsat instance to
 * the inherited a, and every override forwards its arguments unchanged to the base.
 */
using System.Drawing;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

internal class Qdsa7 : QToolBarPainter
{
	public Qdsa7()
	{
		// Runs during construction, so the Qdsat is in place before any caller can invoke an
		// override on this instance.
		a(new Qdsat());
	}

	/// <summary>
	/// Pass-through override kept as a place to vary the horizontal layout without touching the
	/// base class.
	/// </summary>
	public override void a(Rectangle rectangle, QCommandConfiguration configuration, Qdse paintParameters, Control parentControl, QCommandCollection commands)
	{
		base.a(rectangle, configuration, paintParameters, parentControl, commands);
	}

	/// <summary>
	/// Pass-through for the vertical layout; the arguments go to the base unchanged.
	/// </summary>
	public override void b(Rectangle rectangle, QCommandConfiguration configuration, Qdse paintParameters, Control parentControl, QCommandCollection commands)
	{
		base.b(rectangle, configuration, paintParameters, parentControl, commands);
	}

	/// <summary>
	/// Forwards command painting to the base with the same container, options and graphics.
	/// </summary>
	public override void c(QCommand command, QCommandConfiguration configuration, Qdse paintParameters, QCommandContainer container, QCommandPaintOptions options, Graphics graphics)
	{
		base.c(command, configuration, paintParameters, container, options, graphics);
	}

	/// <summary>
	/// The menu item, both colors and the shade flag reach the base exactly as given.
	/// </summary>
	public override void a(QMenuItem menuItem, Color color, Color shadeColor, bool drawShade, Graphics graphics)
	{
		base.a(menuItem, color, shadeColor, drawShade, graphics);
	}

	/// <summary>
	/// Like b below, passes rectangle, appearance, color scheme, parameters, configuration, parent
	/// and graphics straight to the base.
	/// </summary>
	public override void d(Rectangle rectangle, QAppearanceBase appearance, QColorSchemeBase colorScheme, Qdse paintParameters, QCommandConfiguration configuration, Control parentControl, Graphics graphics)
	{
		base.d(rectangle, appearance, colorScheme, paintParameters, configuration, parentControl, graphics);
	}

	public override void b(Rectangle rectangle, QAppearanceBase appearance, QColorSchemeBase colorScheme, Qdse paintParameters, QCommandConfiguration configuration, Control parentControl, Graphics graphics)
	{
		base.b(rectangle, appearance, colorScheme, paintParameters, configuration, parentControl, graphics);
	}
}
