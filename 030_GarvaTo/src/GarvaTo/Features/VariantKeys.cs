namespace GarvaTo.Features
{
    /// <summary>
    /// Provides symbolic names of AB feature variants that are supported, so as to avoid typos when
    /// accessing the AB testing system
    /// </summary>
    public class VariantKeys
    {
        /// <summary>
        /// The key string must match the name the testing system uses; a mismatch silently yields
        /// an empty value.
        /// </summary>
        public const string ErrorLog = "errorlog";

        private VariantKeys()
        {
        }
    }
}
