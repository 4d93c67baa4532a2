using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Payments
{
    /// <summary>
    /// A payment the service started: its transaction (to poll) and the parameters the payment
    /// provider's page is opened with.
    /// </summary>
    public sealed class StartPaymentResponse
    {
        public StartPaymentResponse()
        {
            Parameters = new Dictionary<string, string>();
        }

        public string TransactionId { get; set; }

        public Dictionary<string, string> Parameters { get; set; }

        public static StartPaymentResponse FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            var response = new StartPaymentResponse { TransactionId = token.Value<string>("transactionid") };
            JObject parameters = token["parameters"] as JObject;
            if (parameters != null)
            {
                foreach (JProperty property in parameters.Properties())
                {
                    response.Parameters[property.Name] = property.Value.Type == JTokenType.Null ? null : property.Value.ToString();
                }
            }

            return response;
        }
    }
}
