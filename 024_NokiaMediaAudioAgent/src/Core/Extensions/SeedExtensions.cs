using System.Collections.Generic;
using System.Linq;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Extensions
{
    /// <summary>
    /// The seed conversions the radio code uses: artist names to seeds, seeds to the text stored with usage data and
    /// play sessions, and back.
    /// </summary>
    public static class SeedExtensions
    {
        extension(Seed seed)
        {
            /// <summary>
            /// The value the seed carries: its id, or its name for a seed by name (artist names).
            /// </summary>
            public string Data
            {
                get { return seed.Id ?? seed.Name; }
            }
        }

        /// <summary>
        /// Seeds of a created artist radio from the artist names the user picked.
        /// </summary>
        public static SeedCollection ToSeedCollection(this IEnumerable<string> artistNames)
        {
            return new SeedCollection((artistNames ?? Enumerable.Empty<string>())
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .Select(Seed.FromArtistName));
        }

        /// <summary>
        /// The seeds as the text that names a seeded station in radio usage records (the seeds' JSON); null for no
        /// seeds.
        /// </summary>
        public static string ToNacString(this SeedCollection seeds)
        {
            return seeds == null || seeds.Count == 0 ? null : seeds.ToJsonString();
        }

        /// <summary>
        /// Reads seeds back from the text ToJsonString/ToNacString wrote.
        /// </summary>
        public static SeedCollection FromJsonString(this string json)
        {
            return SeedCollection.Parse(json);
        }
    }
}
