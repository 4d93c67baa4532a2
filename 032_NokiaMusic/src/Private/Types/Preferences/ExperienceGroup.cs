namespace Nokia.Music.Private.Types.Preferences
{
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Represents a group (feature area) of the experience
    /// </summary>
    public class ExperienceGroup
    {
        /// <summary>
        /// The json key for the PlayMe service id
        /// </summary>
        private const string PlayMeKey = "playme";

        /// <summary>
        ///  Gets the service id to use for the PlayMe feature set
        /// </summary>
        public string PlayMe { get; set; }

        /// <summary>
        /// Turns a raw JToken into a valid ExperienceGroup
        /// </summary>
        /// <param name="token">Raw json to be parsed</param>
        /// <returns>A valid ExperienceGroup</returns>
        internal static ExperienceGroup ParseJToken(JToken token)
        {
            // Returns null when there is no token, so a missing group means no value is available
            // rather than an empty group.
            ExperienceGroup experience = null;

            if (token != null)
            {
                experience = new ExperienceGroup();
                experience.PlayMe = token.Value<string>(PlayMeKey);
            }

            return experience;
        }
    }
}
