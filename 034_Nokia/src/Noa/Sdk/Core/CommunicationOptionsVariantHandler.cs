/*
 * Asks the server which consent variant to show and reports it through the TaskCompletionSource
 * passed in by the caller. FetchCommOptionsVariant posts an OAuth 1.0 request carrying
 * ConsentQueryData to the consentqueryvariant endpoint and parses the reply into a ConsentType. A
 * failed call, a failed or empty parse, or an exception falls back to Preticked. An
 * InvalidClientConfiguration error is the one case that is set as an exception on the task
 * instead.
 */
using System;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.HttpTransfer;
using HttpResponseCompleteEventArgs = Nokia.Noa.Sdk.HttpTransfer.HttpResponseCompleteEventArgs;

namespace Nokia.Noa.Sdk.Core
{
    internal class CommunicationOptionsVariantHandler
    {
        /// <summary>
        /// This task is the only way the outcome reaches the caller, because
        /// FetchCommOptionsVariant is async void and returns nothing that can be awaited.
        /// </summary>
        TaskCompletionSource<ConsentType> _consentQueryTask;

       internal CommunicationOptionsVariantHandler(TaskCompletionSource<ConsentType> consentQueryTask)
        {
            _consentQueryTask = consentQueryTask;
        }

        private string GetRestUri()
        {
            return ClientConfiguration.ServerUrl + "rest/1.0/consentqueryvariant";
        }

        /// <summary>
        /// Callers await _consentQueryTask rather than this call, and each exit path below
        /// completes that task.
        /// </summary>
        internal async void FetchCommOptionsVariant(string screenName = null)
        {
            try
            {
                OAuth10Request request = new OAuth10Request("POST", GetRestUri());
                request.CreateRequest(new ConsentQueryData());

                NetworkManager networkManager = new NetworkManager();
                HttpResponseCompleteEventArgs httpResponseArgs = await networkManager.InitiateRequest(request);

                NoaErrorPrivate error = httpResponseArgs.Error;
                CommunicationOptionsVariantData serialzerData = null;
                if (error == NoaErrorPrivate.Ok)
                {
                    try
                    { 
                        serialzerData = NoaResponse.ParseDCS<CommunicationOptionsVariantData>(httpResponseArgs.Response);
                        // A parse that returns null is treated the same as a parse exception, so
                        // the result defaults to Preticked.
                        if(serialzerData == null)
                        {
                            serialzerData = new CommunicationOptionsVariantData();
                            serialzerData.ConsentType = ConsentType.Preticked;
                        }
                    }
                    catch (Exception)
                    {
                        serialzerData = new CommunicationOptionsVariantData();
                        serialzerData.ConsentType = ConsentType.Preticked;
                    }
                }
                else if (error == NoaErrorPrivate.InvalidClientConfiguration)
                {
                    // The early return skips the SetResult at the end, so the task is completed
                    // only once, with this exception.
                    NoaInternalException ex = new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration);
                    _consentQueryTask.SetException(ex);
                    return;
                }
                else
                {
                    serialzerData = new CommunicationOptionsVariantData();
                    serialzerData.ConsentType = ConsentType.Preticked;
                }
                _consentQueryTask.SetResult(serialzerData.ConsentType);
            }
            catch (Exception)
            {
                // An exception while building or sending the request also degrades to Preticked,
                // so the caller still gets a result.
                _consentQueryTask.SetResult(ConsentType.Preticked);
            }
        }
    }
}
