/*
 * Treats the Silent, Prompted and NmuActivated sign-in states as success and every other state as
 * failure.
 */
using Nokia.Music.Features.Account;

namespace Nokia.Media.MusicClient.Models.Account
{
    public static class SignedInStateExtensions
    {
        public static bool IsSuccess(this SignedInState state)
        {
            return state == SignedInState.Silent || state == SignedInState.Prompted ||
                   state == SignedInState.NmuActivated;
        }
    }
}
