using System.Drawing;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

/// <summary>
/// Painter subclass whose overrides only forward to the base class, so the base drawing is
/// unchanged; the constructor alone supplies a Qdsat.
/// </summary>
internal class Qdsa7 : Qdsb
{
	public Qdsa7()
	{
		// Runs at construction, before any paint call can reach the inherited methods.
		a(new Qdsat());
	}

	/// <summary>
	/// Pass-through override kept as a place to vary menu bar painting without touching the base
	/// class.
	/// </summary>
	public override void a(Rectangle rectangle, QCommandConfiguration configuration, Qdse appearance, Control parentControl, QCommandCollection menuCommands)
	{
		base.a(rectangle, configuration, appearance, parentControl, menuCommands);
	}

	/// <summary>
	/// Pass-through for status bar painting; the arguments go to the base unchanged.
	/// </summary>
	public override void b(Rectangle rectangle, QCommandConfiguration configuration, Qdse appearance, Control parentControl, QCommandCollection statusBarCommands)
	{
		base.b(rectangle, configuration, appearance, parentControl, statusBarCommands);
	}

	public override void c(QCommand command, QCommandConfiguration configuration, Qdse appearance, QCommandContainer containerItem, QCommandPaintOptions options, Graphics graphics)
	{
		base.c(command, configuration, appearance, containerItem, options, graphics);
	}

	public override void a(QMenuItem menuItem, Color color1, Color color2, bool drawIcons, Graphics graphics)
	{
		base.a(menuItem, color1, color2, drawIcons, graphics);
	}

	public override void d(Rectangle rectangle, QAppearanceBase appearance, QColorSchemeBase colorScheme, Qdse appearance2, QCommandConfiguration configuration, Control parentControl, Graphics graphics)
	{
		base.d(rectangle, appearance, colorScheme, appearance2, configuration, parentControl, graphics);
	}

	public override void b(Rectangle rectangle, QAppearanceBase appearance, QColorSchemeBase colorScheme, Qdse appearance2, QCommandConfiguration configuration, Control parentControl, Graphics graphics)
	{
		base.b(rectangle, appearance, colorScheme, appearance2, configuration, parentControl, graphics);
	}
}
