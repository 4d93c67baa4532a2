using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Types
{
    /// <summary>
    /// The seeds of a mix or play session, written to the service as a "seeds" array.
    /// </summary>
    public sealed class SeedCollection : List<Seed>
    {
        public SeedCollection()
        {
        }

        public SeedCollection(IEnumerable<Seed> seeds)
            : base(seeds ?? Enumerable.Empty<Seed>())
        {
        }

        public SeedCollection(params Seed[] seeds)
            : base(seeds ?? new Seed[0])
        {
        }

        /// <summary>
        /// Adds the "seeds" array to json; withNames also writes the names of id seeds.
        /// </summary>
        /// <summary>
        /// The service's hash of the seed parameters, which names the same station across
        /// sessions; null when unknown.
        /// </summary>
        public string ParameterHash { get; set; }

        /// <summary>
        /// The seeds' JSON exactly as the service sent it (Parse reads it back); null for seeds
        /// built on the device.
        /// </summary>
        public string RawParameters { get; set; }

        /// <summary>
        /// Options sent with the seeds when a play session is started from them.
        /// </summary>
        public Nokia.Music.Private.Types.Radio.PlaySessionOptions Options { get; set; }

        public void WriteTo(JObject json, bool withNames = true)
        {
            var array = new JArray();
            foreach (var seed in this)
            {
                var token = seed.ToJToken();
                if (!withNames && seed.Id != null)
                {
                    token.Remove("name");
                }

                array.Add(token);
            }

            json.Add("seeds", array);
            if (this.Options != null)
            {
                json.Add("options", this.Options.ToJToken());
            }
        }

        /// <summary>
        /// The seeds as the JSON array text the service takes and Parse reads back.
        /// </summary>
        public string ToJsonString()
        {
            var json = new JObject();
            this.WriteTo(json, true);
            return json["seeds"].ToString(Formatting.None);
        }

        /// <summary>
        /// Reads seeds from JSON: an array of seeds or an object holding a "seeds" array. Null or
        /// empty text gives null.
        /// </summary>
        public static SeedCollection Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            return FromJToken(JToken.Parse(json));
        }

        internal static SeedCollection FromJToken(JToken token)
        {
            if (token == null)
            {
                return null;
            }

            var raw = token.ToString(Formatting.None);
            string hash = null;
            Nokia.Music.Private.Types.Radio.PlaySessionOptions options = null;
            if (token.Type == JTokenType.Object)
            {
                hash = token.Value<string>("paramhash");
                options = Nokia.Music.Private.Types.Radio.PlaySessionOptions.FromJToken(token["options"]);
                token = token["seeds"];
            }

            var array = token as JArray;
            if (array == null)
            {
                return null;
            }

            return new SeedCollection(array.Select(Seed.FromJToken).Where(s => s != null)) { RawParameters = raw, ParameterHash = hash, Options = options };
        }
    }
}
