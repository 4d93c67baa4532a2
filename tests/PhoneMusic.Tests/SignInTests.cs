using System;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.SignInStates.Builder;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Tests.Shared;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>Sign-in: the sign-in SDK's screen with a refused password; a sign-in asked for later, from settings.</summary>
    public class SignInTests
    {
        [Fact]
        public void AWrongPasswordIsToldAndTheRightOneThenSignsIn()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run("tap ContinueButton\nuntil 60 UserNameTextBox\ntype UserNameTextBox tester\ntype PasswordMaskedBox wrong\ntap SignInButton\n"
                    + "until 60 Sign-in failed\nshow\ntype PasswordMaskedBox Passw0rd!\ntap SignInButton\nuntil 60 page: Nokia.Media.MusicClient.Pages.MainPage\nshow");

                Assert.Contains("[messagebox] Sign-in failed: The username or password is incorrect.", output);
                string refused = LauncherRun.After(output, "show");
                Assert.Contains("page: Nokia.Noa.Sdk.View.ContainerPage", refused);
                Assert.Contains("Button SignInButton: \"Sign in\"", refused);
                Assert.DoesNotContain("Button SignInButton: \"Sign in\" (disabled)", refused);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage", LauncherRun.LastShow(output));
            }
        }

        // A token check that waits past the request timeout for another one still running gives up: it does not run beside it.
        [Fact]
        public void ATokenCheckThatTimesOutWaitingForAnotherDoesNotRunBesideIt()
        {
            int checks = 0;
            var running = new ManualResetEventSlim();
            // The first check holds the sign-in state until the test lets it go (signed in).
            var proxy = InterfaceFake<INokiaAccountProxy>.With((name, args) =>
            {
                if (name != "get_IsSignedIn")
                {
                    return null;
                }

                Interlocked.Increment(ref checks);
                return running.Wait(10000);
            });
            var events = InterfaceFake<IPlayerEventsManager>.With((name, args) => InterfaceFake<IBackgroundEvent<OAuthToken>>.With((n, a) => null));
            var manager = new SignInManager(proxy, events);
            int timeout = MusicClient.RequestTimeout;
            MusicClient.RequestTimeout = 200;
            try
            {
                Task<TokenRefreshResult> first = Task.Run(() => manager.CheckTokenRefresh());
                Assert.True(SpinWait.SpinUntil(() => checks == 1, 5000));
                Task<TokenRefreshResult> second = Task.Run(() => manager.CheckTokenRefresh());

                Assert.True(second.Wait(5000));
                Assert.Equal(TokenRefreshResult.NotSet, second.Result);
                Assert.Equal(1, checks);
                running.Set();
                Assert.Equal(TokenRefreshResult.NoRefreshRequired, first.Result);
            }
            finally
            {
                MusicClient.RequestTimeout = timeout;
                running.Set();
            }
        }

        // Unlimited downloads on, not yet activated, an account with no id yet (no current user): the check ends, not activated.
        [Fact]
        public void TheNmuCheckWithoutACurrentUserEndsNotActivated()
        {
            var account = new Account(InterfaceFake<ISignInStateBuilder>.With((name, args) => null), null, null,
                InterfaceFake<ISetAccountInfo>.With((name, args) => name == "get_Id" ? string.Empty : null));
            var nmuSettings = InterfaceFake<INmuSettings>.With((name, args) => name == "get_Activated" ? (object)false : null);
            var manager = new SignInManager(InterfaceFake<INokiaAccountProxy>.With((name, args) => null),
                InterfaceFake<IPlayerEventsManager>.With((name, args) => InterfaceFake<IBackgroundEvent<OAuthToken>>.With((n, a) => null)))
            {
                FeatureInjection = InterfaceFake<IFeatureInjection>.With((name, args) => account),
                NmuActivation = InterfaceFake<INmuActivation>.With((name, args) => nmuSettings),
                StoreSettings = InterfaceFake<IStoreSettings>.With((name, args) =>
                    new FeatureConfiguration { UnlimitedDownloadsStatus = UnlimitedDownloadsStatus.DrmFree }),
            };
            var subscriptions = InterfaceFake<IUserSubscriptions>.With((name, args) => name == "FetchUserSubscriptions" ? Task.FromResult(true) : null);

            Assert.False(manager.TryActivateNmuIfApplicable(subscriptions, true).Result);
        }

        [Fact]
        public void ASignInFromSettingsAfterTheFirstWasCancelledIsLoggedAsPrompted()
        {
            using (var collector = new AnalyticsCollector.CollectorServer().Start())
            using (var phone = new LauncherRun())
            {
                phone.Settings["ANALYTICS_COLLECTOR_URL"] = collector.BaseUri.ToString();
                // "deactivate": the analytics batches go out when the app is put away; the collector is checked after the run.
                string output = phone.Run("tap ContinueButton\nuntil 60 UserNameTextBox\nback\nuntil 60 AccountButton\ntap AccountButton\nuntil 60 AccountSignInButton\n"
                    + "tap AccountSignInButton\nuntil 60 UserNameTextBox\ntype UserNameTextBox tester\ntype PasswordMaskedBox Passw0rd!\ntap SignInButton\n"
                    + "until 60 SubscriptionText: \"Basic\"\ndeactivate\nwait 1");

                Assert.True(collector.WaitForBatch(b => b.Json.Contains("\"SignInState\":\"Prompted\""), TimeSpan.FromSeconds(5)), output);
                Assert.DoesNotContain(collector.Batches, b => b.Json.Contains("\"SignInState\":\"CredentialFailure\""));
            }
        }
    }
}
