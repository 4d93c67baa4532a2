namespace Nokia.Service.Media.Types.Radio
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Defines a <see cref="RadioStation"/> for Create which includes user-selected artists
    /// </summary>
    [Obsolete("Should use Mix instead.")]
    [SuppressMessage("Microsoft.Design", "CA1067:OverrideMethodsOnComparableTypes", Justification = "Can never be less than any other value.")]
    public sealed class CreateRadioStation : RadioStation, ICreateRadioStation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRadioStation"/> class.
        /// </summary>
        public CreateRadioStation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRadioStation"/> class.
        /// </summary>
        /// <param name="radioInstanceId">Json array containing the artist ids</param>
        public CreateRadioStation(string radioInstanceId)
        {
            this.Id = radioInstanceId;
            try
            {
                // The id is expected to be a JSON array of artist ids such as ["a","b"]. Any parse
                // failure is swallowed, leaving Artists null while Id keeps the raw string.
                var array = JArray.Parse(radioInstanceId);
                // Descendants flattens nested arrays too, so every leaf value becomes an artist
                // id.
                this.Artists = array.Descendants().Select(x => x.Value<string>()).ToList();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRadioStation"/> class.
        /// </summary>
        /// <param name="artists">The artist ids</param>
        public CreateRadioStation(IEnumerable<string> artists)
        {
            // Copies the ids into a new list, so later changes to the source do not change
            // Artists; a null source throws.
            this.Artists = artists.ToList();
        }

        /// <summary>
        /// Gets the Artists associated with this create radio.
        /// </summary>
        /// <value>The Artist object</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public IList<string> Artists { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>MusicSourceType.Artist.</value>
        public override MusicSourceType Type
        {
            get { return MusicSourceType.Artist; }
        }
    }
}
