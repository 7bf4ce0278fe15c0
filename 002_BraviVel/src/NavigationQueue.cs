using System;
using System.Collections.Generic;

namespace BraviVel
{
    /// <summary>
    /// One place in the navigation history.
    /// </summary>
    public class Location
    {
        public INavigation source;
        public string path;

        public Location(INavigation source, string path)
        {
            this.source = source;
            this.path = path;
        }
    }

    /// <summary>
    /// The navigation history, with a position that back and forward move along.
    /// </summary>
    public class NavigationQueue
    {
        private List<Location> locations = new List<Location>();
        private int position = -1;

        /// <summary>
        /// Records a visit: the places ahead of the position are dropped and the new one becomes
        /// the position. Visiting the place at the position records nothing, so the visit that a
        /// step back or forward itself leads to keeps the history as it is.
        /// </summary>
        public void Visit(INavigation source, string path)
        {
            if (position >= 0 && locations[position].path == path)
            {
                return;
            }
            locations.RemoveRange(position + 1, locations.Count - position - 1);
            locations.Add(new Location(source, path));
            position = locations.Count - 1;
        }

        /// <summary>
        /// Moves one place back and returns it, or null when there is none.
        /// </summary>
        public Location VisitBack()
        {
            if (!CanBack())
            {
                return null;
            }
            position--;
            return locations[position];
        }

        /// <summary>
        /// Moves one place forward and returns it, or null when there is none.
        /// </summary>
        public Location VisitForward()
        {
            if (!CanForward())
            {
                return null;
            }
            position++;
            return locations[position];
        }

        public bool CanBack()
        {
            return position > 0;
        }

        public bool CanForward()
        {
            return position < locations.Count - 1;
        }
    }
}
