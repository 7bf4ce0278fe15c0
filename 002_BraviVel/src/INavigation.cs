using System;

namespace BraviVel
{
    /// <summary>
    /// A panel that can be browsed with the host's navigation commands: back, forward, home and
    /// refresh.
    /// </summary>
    public interface INavigation
    {
        void GoRefresh();
        void GoHome();
        void BrowseBack();
        void BrowseForward();
        bool CanBack();
        bool CanForward();

        /// <summary>
        /// Raised when this panel becomes the one that the navigation commands act on.
        /// </summary>
        event NavigationSourceChangedHandler NavigationSourceChanged;
    }
}
