/*
 * Exposes a single shared Resource instance, created once when the class is first initialized,
 * through a static read-only property.
 */
namespace Nokia.Media.MusicClient.Translations
{
    [CoverageExclude]
    public class PublicResource
    {
        public PublicResource()
        {

        }

        /// <summary>
        /// Readonly, so every read of the Resource property returns this same instance.
        /// </summary>
        private static readonly Resource PublicisedResource = new Resource();

        public static Resource Resource
        {
            get { return PublicisedResource; }
        }
    }
}
