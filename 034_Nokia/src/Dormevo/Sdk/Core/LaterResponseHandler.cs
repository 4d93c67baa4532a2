/*
 * Declares a callback delegate that takes only an ErrorData value and returns nothing.
 */
using Nokia.Dormevo.Sdk.Data;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Dormevo.Sdk.Core
{
    internal delegate void LaterResponseHandler(ErrorData error);
}
