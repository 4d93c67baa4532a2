using System.Collections.Generic;
using Nokia.Noa.Sdk.Protocol;

namespace Nokia.Noa.Sdk.Communication
{
    internal partial class HttpManager
    {
        /// <summary>
        /// A request made by one of the hand-written builders (RequestBuilder with GetAuthHeader,
        /// RestUri and HttpMethod): its body is the builder's form field ("XMLContent=&lt;xml&gt;&amp;"),
        /// signed by the builder's own OAuth header.
        /// </summary>
        internal HttpManager(RequestBuilder builder, KeyValuePair<string, string> formField)
            : this(builder.RestUri(), builder.HttpMethod(),
                   new OAuthHelper().UrlEncode(formField.Key) + "=" + new OAuthHelper().UrlEncode(formField.Value) + "&")
        {
            this.SetHeaderValues(builder.GetAuthHeader());
        }
    }
}
