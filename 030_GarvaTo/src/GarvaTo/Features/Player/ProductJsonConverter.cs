namespace GarvaTo.Features.Player
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Types;

    /// <summary>
    /// Writes a <see cref="Product"/> in the music service's own JSON form and reads it back, so
    /// player details keep the product whole when saved and restored.
    /// </summary>
    public class ProductJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Product);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            return Product.FromJTokenPrivate(JToken.Load(reader), null);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var product = value as Product;
            if (product == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteRawValue(product.ToJToken().ToString(Formatting.None));
        }
    }
}
