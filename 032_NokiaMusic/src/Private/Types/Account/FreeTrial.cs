using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Account
{
    /// <summary>
    /// The free trial of an offering: whether one exists, whether this user may still take it,
    /// and its length as an ISO 8601 duration (e.g. "P1M").
    /// </summary>
    public sealed class FreeTrial
    {
        public bool Available { get; set; }

        public bool CanAcquire { get; set; }

        public string DurationIso { get; set; }

        public static FreeTrial FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            return new FreeTrial
            {
                Available = token.Value<bool?>("available") ?? false,
                CanAcquire = token.Value<bool?>("canacquire") ?? false,
                DurationIso = token.Value<string>("duration"),
            };
        }
    }
}
