using System;

namespace BraviVel
{
    /// <summary>
    /// Carries a status message for the host to show.
    /// </summary>
    public delegate void StatusChangeHandler(string message);

    /// <summary>
    /// Names the panel that has become the navigation source.
    /// </summary>
    public delegate void NavigationSourceChangedHandler(INavigation source);

    /// <summary>
    /// Reports one entry found by a folder listing.
    /// </summary>
    public delegate void FoundPropertyHandler(WebDavFile file);

    public delegate void VoidDelegate();
}
