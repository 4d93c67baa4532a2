using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Types
{
    /// <summary>
    /// information on tweeters, such as display names and login names
    /// </summary>
    public class Tweeter
    {
        /// <summary>
        /// the login name of the twitter user
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// the display name of the twitter user
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Built from DisplayName, not Name; a null DisplayName gives just "@".
        /// </summary>
        public string DisplayHandle
        {
            get
            {
                return "@" + this.DisplayName;
            }
        }

        /// <summary>
        /// Missing fields give null names; no validation is done.
        /// </summary>
        internal static Tweeter FromJToken(JToken token)
        {
            return new Tweeter()
            {
                Name = token.Value<string>("name"),
                DisplayName = token.Value<string>("displayname"),
            };
        }
    }
}
