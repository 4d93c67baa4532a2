/*
 * Callback for sign-in outcomes, with a flag for a forced territory change.
 */
namespace Nokia.Media.MusicClient.Models.Account
{
    public delegate void PerformSecureOperationDelegate(SignedInState state, bool territoryChangeForced);
}
