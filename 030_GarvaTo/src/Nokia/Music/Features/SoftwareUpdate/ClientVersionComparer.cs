/*
 * Orders client versions by their VersionId alone, so versions are ranked numerically by that
 * field.
 */
using Nokia.Music.Private.Types.Update;
using System.Collections.Generic;

namespace Nokia.Music.Features.SoftwareUpdate
{
    public class ClientVersionComparer : IComparer<ClientVersion>
    {
        public int Compare(ClientVersion x, ClientVersion y)
        {
            // Both arguments are dereferenced, so neither may be null.
            return x.VersionId.CompareTo(y.VersionId);
        }
    }
}
