/*
 * Parses the user preferences JSON. Every group sits under a top-level "value" object; the
 * notification, taste and experience groups are each handed to their own parser, and the languages
 * are read as a string list.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Preferences
{
    public class AllPreferences
    {
        private const string NotificationSettingGroup = "notifications";
        private const string TasteFeatureSettingGroup = "tastefeature";
        private const string LanguagesSettingGroup = "languages";
        private const string ExperienceSettingGroup = "experience";

        public NotificationGroup Notifications { get; set; }

        public TasteGroup Taste { get; set; }

        public List<string> Languages { get; set; }

        public ExperienceGroup Experience { get; set; }

        internal static AllPreferences ParseJToken(JToken token)
        {
            var pref = new AllPreferences();

            var valueRoot = token.SelectToken("value");

            // Without "value", all four properties stay null, including Languages.
            if (valueRoot != null)
            {
                var notification = valueRoot.SelectToken(NotificationSettingGroup);
                // NotificationGroup and TasteGroup return null when their key is missing.
                pref.Notifications = NotificationGroup.ParseJToken(notification);

                var tasteFeature = valueRoot.SelectToken(TasteFeatureSettingGroup);
                pref.Taste = TasteGroup.ParseJToken(tasteFeature);

                var languages = valueRoot.SelectToken(LanguagesSettingGroup);
                if (languages != null)
                {
                    pref.Languages = languages.Select(x => x.Value<string>()).ToList();
                }
                else
                {
                    // When "value" is present but has no languages, Languages is an empty list
                    // rather than null, unlike the other groups.
                    pref.Languages = new List<string>();
                }

                var experience = valueRoot.SelectToken(ExperienceSettingGroup);
                pref.Experience = ExperienceGroup.ParseJToken(experience);
            }

            return pref;
        }
    }
}
