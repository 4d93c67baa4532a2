// Stand-in support: what the back key does to an open popup (a message box or picker closes; the page is left alone).
using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace StandIn.WindowsPhone
{
    public static class BackHandlers
    {
        private static readonly Dictionary<Popup, Func<bool>> Handlers = new Dictionary<Popup, Func<bool>>();

        /// <summary>Registers what back does while <paramref name="popup"/> is open (return true when it consumed the key).</summary>
        public static void Register(Popup popup, Func<bool> onBack)
        {
            lock (Handlers) Handlers[popup] = onBack;
        }

        public static void Unregister(Popup popup)
        {
            lock (Handlers) Handlers.Remove(popup);
        }

        internal static bool TryClose(Popup popup)
        {
            Func<bool> handler;
            lock (Handlers) Handlers.TryGetValue(popup, out handler);
            return handler != null && handler();
        }
    }
}
