/*
 * Holds three strings: a request schema, a substring to replace in the request, and the new
 * substring.
 */
namespace Nokia.Music.Features.Utilities.TestHelpers
{
    public class HttpResponseRules
    {
        public string SchemaForRequest { get; set; }

        public string SubstringToReplaceInRequest { get; set; }

        public string NewSubstringForRequest { get; set; }
    }
}
