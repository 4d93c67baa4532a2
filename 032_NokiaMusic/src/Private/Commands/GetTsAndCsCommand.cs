using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Terms;

namespace Nokia.Music.Private.Commands
{
    /// <summary>
    /// Gets the terms and conditions in force in the client's territory.
    /// </summary>
    internal sealed class GetTsAndCsCommand : JsonMusicClientCommand<Response<TermsAndConditions>>
    {
        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append("termsandconditions/");
        }

        internal override Response<TermsAndConditions> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, TermsAndConditions.FromJToken);
        }
    }
}
