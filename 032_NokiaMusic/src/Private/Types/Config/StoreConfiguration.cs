using Nokia.Music.Private.Types.Account;
namespace Nokia.Music.Private.Types.Config
{
    /// <summary>
    /// A full store configuration snapshot, used to detect changes.
    /// </summary>
    public class StoreConfiguration
    {
        public MusicClientConfiguration MusicClientConfiguration { get; set; }

        public FeatureConfiguration FeatureConfiguration { get; set; }

        public PremiumOfferings ClientOfferings { get; set; }

        /// <summary>
        /// A null argument counts as changed. The three parts of this instance must be non null.
        /// Checking stops at the first part that differs.
        /// </summary>
        public bool HasChangedRelativeTo(StoreConfiguration storeConfiguration)
        {
            if (storeConfiguration == null)
            {
                return true;
            }

            if (MusicClientConfiguration.HasChangedRelativeTo(storeConfiguration.MusicClientConfiguration))
            {
                return true;
            }
            if (FeatureConfiguration.HasChangedRelativeTo(storeConfiguration.FeatureConfiguration))
            {
                return true;
            }
            if (ClientOfferings.HasChangedRelativeTo(storeConfiguration.ClientOfferings))
            {
                return true;
            }

            return false;
        }
    }
}
