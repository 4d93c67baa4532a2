/*
 * Turns a service JSON object into an Ftu value holding a sign-in experience, a map of variant
 * names to chosen values, and a territory. FromJToken starts from defaults (an empty map, Unknown
 * and an empty string) and replaces each one only when its key is present, so an absent key keeps
 * its default instead of failing. A null token yields null rather than an object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Private.Types.FTU
{
    public sealed class Ftu
    {
        public Ftu(SigninExperienceEnum signinExperience, Dictionary<string,string> variants, string territory)
        {
            SigninExperience = signinExperience;
            Variants = variants;
            Territory = territory;
        }

        /// <summary>
        /// Gets the signin experience to use
        /// </summary>
        public SigninExperienceEnum SigninExperience { get; private set; }

        /// <summary>
        /// Gets the map of variant to choice
        /// </summary>
        public Dictionary<string,string> Variants { get; private set; }

        /// <summary>
        /// Gets the territory
        /// </summary>
        public string Territory { get; private set; }

        internal static Ftu FromJToken(JObject token)
        {
            Ftu client = null;
            if (token != null)
            {
                var variants = new Dictionary<string, string>();
                var displayMode = SigninExperienceEnum.Unknown;
                string territory = string.Empty;

                JToken variantsToken = token.SelectToken("variants");
                if (variantsToken != null)
                {
                    // The variants token is written back to JSON text and deserialized as a
                    // string-to-string dictionary, which replaces the empty default map.
                    variants = JsonConvert.DeserializeObject<Dictionary<string, string>>(variantsToken.ToString());
                }

                JToken displayToken = token.SelectToken("signinexperience");
                if (displayToken != null)
                {
                    // The value is read again by key from the parent object, and Unknown is passed
                    // to ParseEnumOrDefault as the fallback for text it cannot parse.
                    displayMode = ParseHelper.ParseEnumOrDefault<SigninExperienceEnum>(token.Value<string>("signinexperience"), SigninExperienceEnum.Unknown);
                }

                JToken ftuTerritoryToken = token.SelectToken("territory");
                if (ftuTerritoryToken != null)
                {
                    territory = ftuTerritoryToken.Value<string>();
                }

                // The constructor only stores the three values.
                client = new Ftu(displayMode, variants, territory);
            }

            return client;
        }
    }
}
