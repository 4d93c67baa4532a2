using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Preferences
{
    /// <summary>
    /// Notification settings group. Only the "all" flag is read.
    /// </summary>
    public class NotificationGroup
    {
        private const string AllSettingsKey = "all";

        public bool All { get; set; }

        /// <summary>
        /// Returns null for a null token. A missing "all" key reads as false.
        /// </summary>
        internal static NotificationGroup ParseJToken(JToken token)
        {
            NotificationGroup group = null;
            if (token != null)
            {
                group = new NotificationGroup();

                group.All = token.Value<bool>(AllSettingsKey);
            }

            return group;
        }
    }
}
