// Stand-in for Windows.UI.Notifications.TileUpdater (Windows Runtime): the app tile's content is kept
// for the host (TileUpdateManager.CurrentTile) and written to standard error as "[tile] <texts>".
using System;
using System.Collections.Generic;

namespace Windows.UI.Notifications
{
    public sealed class TileUpdater
    {
        internal TileUpdater()
        {
        }

        public void Update(TileNotification notification)
        {
            var texts = new List<string>();
            foreach (var node in notification.Content.GetElementsByTagName("text"))
            {
                if (!string.IsNullOrEmpty(node.InnerText))
                {
                    texts.Add(node.InnerText);
                }
            }

            TileUpdateManager.CurrentTile = string.Join(" | ", texts);
            Console.Error.WriteLine("[tile] " + TileUpdateManager.CurrentTile);
        }

        public void Clear()
        {
            TileUpdateManager.CurrentTile = null;
        }
    }
}
