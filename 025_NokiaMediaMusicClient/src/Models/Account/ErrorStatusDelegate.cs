/*
 * Callback signature that delivers an ErrorStatus value, used for the account proxy's SigningIn
 * event.
 */
using Nokia.Noa.Sdk;

namespace Nokia.Media.MusicClient.Models.Account
{
    public delegate void ErrorStatusDelegate(ErrorStatus state);
}
