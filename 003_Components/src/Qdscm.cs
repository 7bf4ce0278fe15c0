using Ralrinia.DevSuite.Components;

/// <summary>
/// Adds no members; it exists as a separate type over QToolBarPainterParameters.
/// </summary>
internal class Qdscm : QToolBarPainterParameters
{
}
