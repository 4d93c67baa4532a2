/*
 * Declares the callback signature that receives the arguments of a finished HTTP response.
 */
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;

namespace Nokia.Noa.Sdk.Communication
{
    internal delegate void HttpResponseCompleteEventHandler(HttpResponseCompleteEventArgs e);
}
