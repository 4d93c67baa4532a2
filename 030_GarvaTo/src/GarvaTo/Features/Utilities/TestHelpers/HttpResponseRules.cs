/*
 * One rewrite rule: the URI text to match, the body text to find, and the text that replaces it.
 */
namespace GarvaTo.Features.Utilities.TestHelpers
{
    public class HttpResponseRules
    {
        public string SchemaForRequest { get; set; }
        public string SubstringToReplaceInRequest { get; set; }
        public string NewSubstringForRequest { get; set; }
    }
}
