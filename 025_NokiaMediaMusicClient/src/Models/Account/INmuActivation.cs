using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Subscriptions;

namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// Encapsulates logic to check if NMU is enabled, and if so checks if the current user has an active NMU membership.
    /// It will also perform the activation flow if required and notify the user of errors that need acknowldesging.
    /// </summary>
    public interface INmuActivation
    {
        /// <summary>
        /// This is the persisted state of NMU activation, which is handled by this class. 
        /// </summary>
        INmuSettings NmuSettings { get; set; }

        /// <summary>
        /// Checks if NMU has been enabled (i.e. the client app has elected to promote NMU for the given territory), if so, checks if
        /// the current user needs to go through the NMU activation ("Merge") flow.  This will consult with the
        /// devices NMU status (in terms of whether or not a device merge is required), as well as the NMU
        /// subscription status.  The (optional) <paramref name="requestDeviceEntitlement"/> callback should get the
        /// device entitlement status to determine the merge status.  Finally, if the current user is not Mango enabled then
        /// this method will proceed as if the user had declines merging; therefore there is no need to check for this scenario
        /// prior to calling this method.
        /// 
        /// If not required then an early exit is done, i.e. a false return value and an invocation of the <paramref name="signInDone"/> callback.
        /// If required the flow is presented (in a new navigation page) and a deferred task is returned; the callback will be invoked
        /// by the resulting unwind action following an opt-in or opt-out; if an opt-in was chosen then the waiting deferred task will
        /// be completed with a true value.
        /// </summary>
        /// <param name="currentUser">Current user</param>
        /// <param name="subscriptions">The user's subscriptions</param>
        /// <param name="requestDeviceEntitlement">Requests updated device entitlements (from MQS)</param>
        /// <param name="signInDone">Called as part of the sign-in operation ultimately so that an intended operation can continue (with its own user journey)</param>
        /// <returns>Whether or not a NMU "merge" pop-up was invoked (though other modal user experiences could have been invoked, e.g. if the user has an SSO failure)</returns>
        Task<bool> BeginNmuFlowIfApplicable(IAccount currentUser, IUserSubscriptions subscriptions, Func<Task> requestDeviceEntitlement, Func<SignedInState, Task> signInDone);

        /// <summary>
        /// Checks if NMU activation is required, including the check for a previous activation request that may not have completed,
        /// e.g. the app was suspended or killed whilst activating.  The result is a combination of whether or not NMU is "enabled"
        /// (by the app), the NMU subscription state and whether or not a previous NMU activation attempt was initiated and has
        /// not yet completed.
        /// </summary>
        /// <param name="currentUser">Current user</param>
        /// <returns>Whether or not the NMU subscription needed activation or has an issue like expiry</returns>
        Task<bool> CheckNmuNeedsActivationOrHasExpired(IAccount currentUser);

        /// <summary>
        /// Checks if the given user's NMU subscription is valid on another (Mango Mode) device.  This is in contrast to <see cref="CheckNmuNeedsActivationOrHasExpired(Nokia.Music.Features.Account.IAccount)"/>
        /// which checks validity independent of whether or not these are on another device.
        /// </summary>
        /// <param name="subscriptions">The user's subscriptions</param>
        /// <returns>Whether or not an NMU subscription was detected (not considering validity or whether the device had NMU enabled)</returns>
        bool CheckUserHasValidNmuOnAnotherDevice(IUserSubscriptions subscriptions);

        /// <summary>
        /// Shows a "you've been de-activated" message box if NMU was enabled on the device but is not longer active for the user - this
        /// could happen if the user has logged in with another account than one that was previously on this device.  If not required an early
        /// exit takes place with a false return value.  If required a message is presented and a task is returned that completes when the
        /// user acknowledges the message box prompt - this then results in an unwind that will invoke the <paramref name="signInAgain"/>
        /// to continue any deferred operations, where state will reflect that the device was de-merged.
        /// </summary>
        /// <param name="currentUser">Current user</param>
        /// <param name="isSilentSignIn">Whether or not this was a silent signin</param>
        /// <param name="state">Unwind state for the sign-in operation ultimately</param>
        /// <returns>Whether or not a de-activation message was presented</returns>
        Task<bool> ShowNmuErrorMessageIfRequired(IAccount currentUser, bool isSilentSignIn, SignedInState state);
    }
}
