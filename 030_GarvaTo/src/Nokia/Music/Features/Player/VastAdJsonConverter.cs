namespace Nokia.Music.Features.Player
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Private.Types.Advertising.Vast;

    /// <summary>
    /// Writes a <see cref="VastAd"/> as the JSON it was parsed from, and reads it back through
    /// <see cref="VastAd.FromJToken"/>.
    /// </summary>
    public class VastAdJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(VastAd);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            return VastAd.FromJToken(JToken.Load(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var ad = value as VastAd;
            if (ad == null || ad.OriginalJson == null)
            {
                writer.WriteNull();
            }
            else
            {
                writer.WriteRawValue(ad.OriginalJson);
            }
        }
    }
}
