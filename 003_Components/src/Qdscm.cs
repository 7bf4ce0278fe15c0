using Ralrinia.DevSuite.Components;

/// <summary>
/// Adds no members; it exists as a separate type over Qdsc7.
/// </summary>
internal class Qdscm : Qdsc7
{
}
