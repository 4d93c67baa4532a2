// Stand-in support: what the back key does to an open popup (a message box or picker closes; the page is left alone); the static
// face both hosts' BackHandlers share, for their own Popup type.
using System;
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public abstract class BackHandlersCore<TPopup> where TPopup : class
    {
        private static readonly Dictionary<TPopup, Func<bool>> Handlers = new Dictionary<TPopup, Func<bool>>();

        private protected BackHandlersCore()
        {
        }

        /// <summary>Registers what back does while <paramref name="popup"/> is open (return true when it consumed the key).</summary>
        public static void Register(TPopup popup, Func<bool> onBack)
        {
            lock (Handlers) Handlers[popup] = onBack;
        }

        public static void Unregister(TPopup popup)
        {
            lock (Handlers) Handlers.Remove(popup);
        }

        internal static bool TryClose(TPopup popup)
        {
            Func<bool> handler;
            lock (Handlers) Handlers.TryGetValue(popup, out handler);
            return handler != null && handler();
        }
    }
}
