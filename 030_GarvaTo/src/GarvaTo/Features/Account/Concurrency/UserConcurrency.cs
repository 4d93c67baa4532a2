/*
 * Decides whether a subscribed user's session may continue, and signs the user out when it may
 * not. ValidateUserConcurrency answers from the cached result of the previous server session
 * check, and at the same time queues a fresh check on the background dispatcher whose result only
 * affects later calls. Users without an active subscription always pass.
 */
using System;
using System.Threading.Tasks;

using GarvaTo.Features.Analytics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;
using Nokia.Music;

namespace GarvaTo.Features.Account.Concurrency
{
    public sealed class UserConcurrency : IUserConcurrency
    {
        public UserConcurrency(IMusicClient musicClient,
                               IClientDetails clientDetails,
                               IAccount account,
                               IAnalyticsEngine analyticsEngine,
                               ISubscriptions subscriptions,
                               IErrorLogStore errorLogStore,
                               ICurrentStoreConfiguration currentStoreConfiguration,
                               IDispatcher dispatcher)
        {
            if (musicClient == null) throw new ArgumentNullException("musicClient");

            _musicClient = musicClient;
            _clientDetails = clientDetails;
            _account = account;
            _analyticsEngine = analyticsEngine;
            _subscriptions = subscriptions;
            _errorLogStore = errorLogStore;
            _currentStoreConfiguration = currentStoreConfiguration;
            _dispatcher = dispatcher;

            // Starts as allowed, so validation passes until a server check has answered otherwise.
            _wasLastUserSessionCheckAllowed = true;
        }

        private bool AllowUserSessionToContinue()
        {
            if (_subscriptions.ActiveSubscription == null)
            {
                return true;
            }

            // Fire and forget. Updates results for next user session check.
            _dispatcher.ToBackground(async () =>
            {
                // Skips when an earlier check is still awaiting the server, so a new request is
                // not stacked on top of it.
                if (_userSessionCheckInProgress)
                {
                    return;
                }

                try
                {
                    _userSessionCheckInProgress = true;
                    var sessionResponse = await _musicClient.LogUserSessionAsync(_clientDetails.Platform);
                    // A failed request counts as allowed; only a successful response with a false
                    // Result blocks. For example, Succeeded=false gives true, and Succeeded=true
                    // with Result=false gives false.
                    _wasLastUserSessionCheckAllowed = !sessionResponse.Succeeded || sessionResponse.Result;
                }
                finally
                {
                    // Cleared in finally so that a thrown call does not stop every later check
                    // from running.
                    _userSessionCheckInProgress = false;
                }
            });

            // Reflects the last completed check, since the one queued above runs in the
            // background.
            return _wasLastUserSessionCheckAllowed;
        }

        public async Task<bool> ValidateUserConcurrency()
        {
            if (AllowUserSessionToContinue())
            {
                return true;
            }

            // A refused session is recorded as an application-initiated sign-out before the
            // account state changes.
            _analyticsEngine.Process(new UserEvent
            {
                Action = UserEventAction.SignOut,
                Initiator = UserEventInitiator.Application,
                Priority = EventPriority.Normal,
            });

            Logger.Info(this, "User concurrency rules were broken.  Signing user out. User Id: {0}", _account.Id);

            // Awaited before returning false, so the caller sees an account that is already signed
            // out.
            await _account.ToStateAsync(AccountStateRequirement.SignedOut);

            return false;
        }


        private readonly IMusicClient _musicClient;
        private readonly IClientDetails _clientDetails;
        private readonly IAccount _account;
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly ISubscriptions _subscriptions;
        private readonly IErrorLogStore _errorLogStore;
        private readonly ICurrentStoreConfiguration _currentStoreConfiguration;
        private readonly IDispatcher _dispatcher;

        private bool _wasLastUserSessionCheckAllowed;
        private bool _userSessionCheckInProgress;
    }
}
