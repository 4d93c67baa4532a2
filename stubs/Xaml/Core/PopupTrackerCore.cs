// Stand-in support: the popups that are open (shown above the page; `show` lists them); the static face both hosts' PopupTracker
// share, for their own Popup type.
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public abstract class PopupTrackerCore<TPopup> where TPopup : class
    {
        private static readonly List<TPopup> OpenPopups = new List<TPopup>();

        private protected PopupTrackerCore()
        {
        }

        public static IReadOnlyList<TPopup> Open => OpenPopups.ToArray();

        internal static void Opened(TPopup popup)
        {
            if (!OpenPopups.Contains(popup)) OpenPopups.Add(popup);
        }

        internal static void Closed(TPopup popup) => OpenPopups.Remove(popup);
    }
}
