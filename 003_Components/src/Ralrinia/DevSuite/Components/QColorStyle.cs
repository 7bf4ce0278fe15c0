namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// How a control's background is painted.
	/// </summary>
	public enum QColorStyle
	{
		Solid,
		Gradient,
		Metallic
	}

	/// <summary>
	/// What happens to a tab page when its tab is closed.
	/// </summary>
	public enum QTabPageCloseBehavior
	{
		Hide,
		Dispose
	}
}
