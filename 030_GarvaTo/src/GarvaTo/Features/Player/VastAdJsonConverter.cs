/*
 * A one-way Json.NET converter that writes a VastAd as the raw JSON text it keeps in OriginalJson;
 * reading is not supported and throws.
 */
namespace GarvaTo.Features.Player
{
    using System;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using Newtonsoft.Json;

    public class VastAdJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(VastAd);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotImplementedException("The vast Ad Json converter only supports serialization");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var ad = value as VastAd;
            if (ad != null)
            {
                // The text is inserted raw, without being checked, so OriginalJson has to hold one
                // complete JSON value for the surrounding document to stay well formed.
                writer.WriteRawValue(ad.OriginalJson);
            }
        }
    }
}
