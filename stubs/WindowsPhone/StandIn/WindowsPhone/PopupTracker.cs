// Stand-in support: the popups that are open (shown above the page; `show` lists them).
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace StandIn.WindowsPhone
{
    public static class PopupTracker
    {
        private static readonly List<Popup> OpenPopups = new List<Popup>();

        public static IReadOnlyList<Popup> Open => OpenPopups.ToArray();

        internal static void Opened(Popup popup)
        {
            if (!OpenPopups.Contains(popup)) OpenPopups.Add(popup);
        }

        internal static void Closed(Popup popup) => OpenPopups.Remove(popup);
    }
}
