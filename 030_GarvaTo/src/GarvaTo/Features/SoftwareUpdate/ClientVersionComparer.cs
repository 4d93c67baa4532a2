/*
 * Orders client versions by VersionId using its own CompareTo, so an ascending sort puts the
 * lowest version first.
 */
namespace GarvaTo.Features.SoftwareUpdate
{
    using System;
    using System.Collections.Generic;
    using Nokia.Music.Private.Types.Update;

    public class ClientVersionComparer : IComparer<ClientVersion>    
    {
        public int Compare(ClientVersion x, ClientVersion y)
        {
            return x.VersionId.CompareTo(y.VersionId);
        }
    }
}
