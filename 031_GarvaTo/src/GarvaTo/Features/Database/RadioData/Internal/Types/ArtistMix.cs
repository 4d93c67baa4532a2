namespace GarvaTo.Features.Database.RadioData.Internal.Types
{
    using System;
    using Nokia.Music.Types;
    using SQLite.Net.Attributes;

    /// <summary>
    /// The database model for an artist mix.
    /// </summary>
    internal sealed class ArtistMix
    {
        /// <summary>
        /// Gets or sets the database primary key
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the thumbnail 200.
        /// </summary>
        [Ignore]
        public Uri Thumb200
        {
            // Built from the stored string on every read rather than saved, which is why it is
            // marked Ignore. It returns null when the string is null or cannot be parsed as a URI,
            // so it never throws.
            get
            {
                Uri uri;
                // RelativeOrAbsolute accepts both absolute and relative paths, so a value such as
                // "img/a.jpg" still gives a Uri.
                Uri.TryCreate(this.Thumb200Uri, UriKind.RelativeOrAbsolute, out uri);
                return uri;
            }
        }

        /// <summary>
        /// Gets the thumbnail 320.
        /// </summary>
        [Ignore]
        public Uri Thumb320
        {
            get
            {
                Uri uri;
                Uri.TryCreate(this.Thumb320Uri, UriKind.RelativeOrAbsolute, out uri);
                return uri;

            }
        }

        /// <summary>
        /// Gets the thumbnail 640.
        /// </summary>
        [Ignore]
        public Uri Thumb640
        {
            get
            {
                Uri uri;
                Uri.TryCreate(this.Thumb640Uri, UriKind.RelativeOrAbsolute, out uri);
                return uri;
            }
        }

        /// <summary>
        /// Gets or sets the thumb200 uri.
        /// </summary>
        public string Thumb200Uri { get; set; }

        /// <summary>
        /// Gets or sets the thumb320 uri.
        /// </summary>
        public string Thumb320Uri { get; set; }

        /// <summary>
        /// Gets or sets the thumb640 uri.
        /// </summary>
        public string Thumb640Uri { get; set; }

        /// <summary>
        /// Gets or sets the seeds for the mix.
        /// </summary>
        public string Seeds { get; set; }

        /// <summary>
        /// Gets or sets the param hash for the mix.
        /// </summary>
        public string ParamHash { get; set; }

        /// <summary>
        /// Converts to the mix type.
        /// </summary>
        /// <returns>The mix.</returns>
        public Nokia.Music.Types.Mix ToMix()
        {
            // Seeds are parsed back from the stored text, either raw parameters or JSON, matching
            // what ToInternalType wrote. ParamHash and Id are not copied into the mix.
            Nokia.Music.Types.Mix mix = new Mix
            {
                Seeds = Nokia.Music.Types.SeedCollection.Parse(this.Seeds)
            };
            mix.Name = Name;
            // A stored thumbnail string that is null or cannot be parsed comes through as null
            // here.
            mix.Thumb200Uri = Thumb200;
            mix.Thumb320Uri = Thumb320;
            mix.Thumb640Uri = Thumb640;
            return mix;
        }


        /// <summary>
        /// Returns the database representation.
        /// </summary>
        /// <param name="mix">The mix.</param>
        /// <returns>The internal type</returns>
        public static ArtistMix ToInternalType(Nokia.Music.Types.Mix mix)
        {
            var artistMix = new ArtistMix();
            artistMix.Name = mix.Name;
            // Raw parameters win when present, and JSON is the fallback. mix.Seeds is dereferenced
            // without a null check, so a null Seeds throws here even though the next line uses ?..
            artistMix.Seeds = mix.Seeds.RawParameters ?? mix.Seeds.AsJson();
            artistMix.ParamHash = mix.Seeds?.ParameterHash;
            // A null URI is stored as a null column rather than an empty string, so the Uri
            // getters read it back as null.
            artistMix.Thumb200Uri = mix.Thumb200Uri?.ToString();
            artistMix.Thumb320Uri = mix.Thumb320Uri?.ToString();
            artistMix.Thumb640Uri = mix.Thumb640Uri?.ToString();
            // Id is left at 0, so inserting this object makes AutoIncrement assign a new key. With
            // the insert trigger, only the newest five rows are kept.
            return artistMix;
        }
    }
}
