/*
 * Turns a JSON token's value into a Uri of the given kind; null or empty values give null.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GarvaTo.Features.Extensions;

public static class JsonExtensions
{
    public static Uri AsUri(this JToken token, UriKind uriKind)
    {
        var uriString = token.Value<object>().NullOrValue(o => o.ToString());
        return string.IsNullOrEmpty(uriString) ? null : new Uri(uriString, uriKind);
    }
}
