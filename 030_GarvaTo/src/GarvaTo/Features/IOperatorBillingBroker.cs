using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features
{
    // To reiterate the endUrl is used by the broker implementations to know when the
    // operator billing part is complete.
    public interface IOperatorBillingBroker
    {
        /// <summary>
        /// The returned task completes when the flow reaches endUrl.
        /// </summary>
        Task<OperatorBillingResult> SubscribeAsync(Dictionary<string, string> parameters, Uri endUrl);
        void CancelProcess();
    }
}
