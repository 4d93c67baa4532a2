/*
 * Stores a radio mix as a SQLite row with an auto-increment primary key, keeping the thumbnails
 * and seeds as strings while the Uri properties are skipped by the table mapping. ToInternalType
 * writes a Mix's seeds as compact JSON and copies the thumbnails as text; ToMix rebuilds a Mix by
 * parsing those strings back.
 */
using System;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Nokia.Music.Features.Database.RadioData.Internal.Types
{
    internal sealed class ArtistMix
    {
        [AutoIncrement]
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        [Ignore]
        public Uri Thumb200
        {
            get
            {
                Uri uri;
                // TryCreate leaves uri null when the text is null or invalid, so the getter
                // returns null instead of throwing; relative URIs are accepted.
                Uri.TryCreate(Thumb200Uri, UriKind.RelativeOrAbsolute, out uri);
                return uri;
            }
        }
        [Ignore]
        public Uri Thumb320
        {
            get
            {
                Uri uri;
                // Only absolute URIs pass here, so a relative string yields null.
                Uri.TryCreate(Thumb320Uri, UriKind.Absolute, out uri);
                return uri;
            }
        }
        public string Thumb200Uri { get; set; }
        public string Thumb320Uri { get; set; }
        public string Seeds { get; set; }

        public Mix ToMix()
        {
            return new Mix
                {
                    Seeds = SeedCollection.Parse(Seeds),
                    Name = Name,
                    Thumb200Uri = Thumb200,
                    Thumb320Uri = Thumb320,
                };
        }

        public static ArtistMix ToInternalType(Mix mix)
        {
            var jObject = new JObject();
            mix.Seeds.WriteTo(jObject, true);
            // Formatting.None writes single-line JSON without whitespace.
            var jsonString = jObject.ToString(Formatting.None);

            var artistMix = new ArtistMix()
            {
                Name = mix.Name,
                Seeds = jsonString,
            };
            // A null thumbnail leaves its column null, which the getter turns back into a null
            // Uri.
            if (mix.Thumb200Uri != null)
            {
                artistMix.Thumb200Uri = mix.Thumb200Uri.ToString();
            }
            if (mix.Thumb320Uri != null)
            {
                artistMix.Thumb320Uri = mix.Thumb320Uri.ToString();
            }
            return artistMix;
        }
    }
}
