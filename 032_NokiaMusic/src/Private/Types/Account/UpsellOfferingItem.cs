using Newtonsoft.Json.Linq;

/// <summary>
/// One up-sell entry of the configuration: the offering to up-sell. (Its callers name it in the
/// global namespace.)
/// </summary>
public sealed class UpsellOfferingItem
{
    public string OfferingId { get; set; }

    public static UpsellOfferingItem FromJToken(JToken token)
    {
        if (token == null)
        {
            return null;
        }

        string id = token.Type == JTokenType.Object ? token.Value<string>("offeringid") : token.Type == JTokenType.String ? (string)token : null;
        return id == null ? null : new UpsellOfferingItem { OfferingId = id };
    }
}
