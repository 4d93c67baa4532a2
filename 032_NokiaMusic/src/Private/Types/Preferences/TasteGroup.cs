using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Preferences
{
    /// <summary>
    /// Taste feature settings group, holding the auto favourite flag.
    /// </summary>
    public class TasteGroup
    {
        private const string AutoFavouriteKey = "autofavourite";

        public bool Autofavourite { get; set; }

        /// <summary>
        /// Returns null for a null token. A missing "autofavourite" key reads as false.
        /// </summary>
        internal static TasteGroup ParseJToken(JToken token)
        {
            TasteGroup group = null;
            if (token != null)
            {
                group = new TasteGroup();
                group.Autofavourite = token.Value<bool>(AutoFavouriteKey);
            }

            return group;
        }
    }
}
