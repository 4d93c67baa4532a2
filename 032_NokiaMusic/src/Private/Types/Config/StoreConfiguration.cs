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
        /// The territory the configuration is for, and the exclusive markets whose content the
        /// client may show.
        /// </summary>
        public string Territory { get; set; }

        public string[] Exclusivity { get; set; }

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

            // A part either side lacks (a configuration built from the user view has no client
            // configuration or offerings) counts as changed only when the other side has it.
            if (MusicClientConfiguration == null ? storeConfiguration.MusicClientConfiguration != null : MusicClientConfiguration.HasChangedRelativeTo(storeConfiguration.MusicClientConfiguration))
            {
                return true;
            }
            if (FeatureConfiguration == null ? storeConfiguration.FeatureConfiguration != null : FeatureConfiguration.HasChangedRelativeTo(storeConfiguration.FeatureConfiguration))
            {
                return true;
            }
            if (ClientOfferings == null ? storeConfiguration.ClientOfferings != null : ClientOfferings.HasChangedRelativeTo(storeConfiguration.ClientOfferings))
            {
                return true;
            }
            if (Territory != storeConfiguration.Territory)
            {
                return true;
            }

            return false;
        }
    }
}
