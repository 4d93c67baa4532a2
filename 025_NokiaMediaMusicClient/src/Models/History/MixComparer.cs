namespace Nokia.Media.MusicClient.Models.History
{
    using System.Collections.Generic;

    using Nokia.Media.MusicClient.Models.Radio.Offline;
    using Nokia.Music.Types;

    /// <summary>
    /// Treats history entries as the same mix, including an online mix against its offline twin.
    /// Every hash is 0, so hash-based collections fall back to Equals for every pair.
    /// </summary>
    public class MixComparer : IEqualityComparer<UserEvent>
    {
        private readonly IOfflineRadio _offlineRadio;

        public MixComparer(IOfflineRadio offlineRadio)
        {
            _offlineRadio = offlineRadio;
        }

        public bool Equals(UserEvent x, UserEvent y)
        {
            // Two events that both have no mix count as equal.
            if (x.Mix != null
                || y.Mix != null)
            {
                // If x has no mix but y does, PrivateEquals is skipped and only the online/offline
                // check can match them, and that check needs both mixes.
                return (x.Mix != null && x.Mix.PrivateEquals(y.Mix))
                   || MixesAreTheSameExceptForOnlineOffline(x.Mix, y.Mix);
            }

            return true;
        }

        public int GetHashCode(UserEvent obj)
        {
            return 0;
        }

        private bool MixesAreTheSameExceptForOnlineOffline(Mix one, Mix two)
        {
            if (one == null || two == null)
            {
                return false;
            }

            // Only pairs where exactly one mix is offline continue past here.
            if (one.IsOffline == two.IsOffline
                    || one.IsOffline && two.IsOffline)
            {
                return false;
            }

            // The online one of the pair is checked; a mix that cannot get an offline instance
            // (its offline copy already exists) is taken as matching its own offline entry.
            var mix = one.IsOffline ? two : one;
            var maybeAnOfflineVariant = _offlineRadio.CanCreateOfflineInstance(mix);

            return !maybeAnOfflineVariant && one.IsEquivalent(two);
        }
    }
}
