using System;
using System.Text.RegularExpressions;
using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>The account, store and subscription jobs, one run each.</summary>
    public class AccountAndStoreTests
    {
        [Fact]
        public void SignInRefusesAWrongPasswordThenSignsInAndCallsTheServiceAsTheUser()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse
                    + "settings\ntap Sign in\nuntil 60 UserNameField\ntype UserNameField tester\ntype PasswordField wrong\ntap SignInButton\n"
                    + "until 60 The username or password is incorrect.\nshow\ntype PasswordField Passw0rd!\ntap SignInButton\n" + LauncherRun.SignedIn
                    + "until 60 [push] wns/tile\nsettings\nshow");
                int second = output.LastIndexOf("> show");
                Assert.Contains("TextBlock ErrorText: \"The username or password is incorrect.\"", output.Substring(0, second));
                Assert.Contains("command \"Sign out\"", output.Substring(second));
                Assert.Contains("[sign-in] POST /oauth2/access_token -> 400", run.ErrorOutput);
                Assert.Contains("[sign-in] POST /oauth2/access_token -> 200", run.ErrorOutput);
                // The push channel is registered for the signed-in user too (notifications).
                Assert.Matches(new Regex(@"POST /1\.x/users/a1000001/devices/[0-9a-f]+/notification\?[^ ]* -> 201"), run.ErrorOutput);
                // The service pushes to the tablet's channel in the Windows format; the stand-in OS takes it and shows it on
                // the tile: the inbox's newest message, its unread count as the badge.
                Assert.Matches(new Regex(@"\[push\] wns/badge /push/\S+"), run.ErrorOutput);
                Assert.Contains("[tile] New album", run.ErrorOutput);
            }
        }

        [Fact]
        public void BuyingAnAlbumStoresTheCardAndEndsWhereThePaymentIsRefused()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + LauncherRun.SignIn
                    + "search Blue\nuntil 60 SearchState: \"ResultsFound\"\npick Groups 1\npick Results 0\nuntil 60 Fog Horn Blues\ntap PurchaseAlbumButton\nuntil 60 CardNumberBox\n"
                    + "type CardNumberBox 4111111111111111\ntype NameOnCardBox Test User\npick CardEndMonthBox 11\npick CardEndYearBox 2\n"
                    + "type CardCscBox 123\ntap PaymentPrimaryButton\nuntil 60 PaymentStateCardList\nshow\ntype CardCscBox 123\ntap PaymentPrimaryButton\nuntil 60 PaymentStatePaymentFail\nshow");
                int second = output.LastIndexOf("> show");
                Assert.Contains("PaymentStateName: \"PaymentStateCardList\"", output.Substring(0, second));
                string shown = output.Substring(second);
                Assert.Contains("ProductDescription: \"Harbour Lights\"", shown);
                Assert.Contains("PaymentStateName: \"PaymentStatePaymentFail\"", shown);
                Assert.Contains("PaymentErrorTitle: \"payment not completed\"", shown);
                Assert.Contains("POST /1.x/users/a1000001/purchases/", run.ErrorOutput);
            }
        }

        [Fact]
        public void SubscribingAsAFreeUserIsRefusedByTheServiceWithAnErrorDialog()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(LauncherRun.PassFirstUse + LauncherRun.SignIn
                    + "settings\ntap Music plus heading\nuntil 60 Music plus trial period message: 14\nshow\ntap PurchaseSubscriptionButton\nuntil 60 Music plus buy subscription service error header\nshow");
                int second = output.LastIndexOf("> show");
                Assert.Contains("Button PurchaseSubscriptionButton", output.Substring(0, second));
                // The service's premium mixes free trial is offered (the service refuses it too, 402, like the purchase).
                Assert.Contains("FreeTrialPricePeriod: \"Music plus trial period message: 14\"", output.Substring(0, second));
                Assert.Contains("dialog: \"Music plus buy subscription service error header\"", output.Substring(second));
                Assert.Contains("POST /1.x/gb/users/a1000001/subscriptions/?token=local&lang=en -> 402", run.ErrorOutput);
                Assert.Contains("Subscription not acquired: PaymentRequired", run.DebugLog);
            }
        }

        // A listener on a running trial (only a test's own call starts one: the service refuses trials
        // to requests) is offered the paid Music plus, with the price and period of the service's offering. The test
        // starts the music and sign-in stand-ins itself, wired as the launcher wires its own; the app reads the
        // subscription when it starts, so the trial is started between a run that signs in and the next one.
        [Fact]
        public void AListenerOnARunningTrialIsShownThePriceAndPeriodOfMusicPlus()
        {
            using (var service = new MusicService.MusicServiceHost())
            using (var signIn = new SignInService.SignInServiceHost(SignInService.AccountStore.Load()))
            using (var run = new LauncherRun())
            {
                service.Start();
                signIn.Start();
                service.Users.ExternalTokenAccount = token =>
                {
                    var grant = signIn.Tokens.Read(token, SignInService.TokenGrant.AccessToken);
                    return grant == null ? null : grant.AccountId;
                };
                run.Environment["MUSIC_API_BASE_URL"] = service.BaseAddress;
                run.Environment["NOA_SERVER_URL"] = signIn.BaseAddress;
                string first = run.Run(LauncherRun.PassFirstUse + "settings\ntap Sign in\nuntil 60 UserNameField\ntype UserNameField tester\ntype PasswordField Passw0rd!\n"
                    + "tap SignInButton\nsettings\nuntil 60 Sign out");
                Assert.DoesNotContain("timeout", first);
                Assert.True(service.Users.StartTrial("a1000001"));

                string output = run.Run("until 60 Late Night Jazz\nsettings\ntap Music plus heading\nuntil 60 Music plus price and period message\nshow");
                string shown = LauncherRun.LastShow(output);
                // The paid offering (4.99 GBP a month) in the client configuration's currency format, its month in days.
                int days = (int)Math.Ceiling((DateTime.UtcNow.AddMonths(1) - DateTime.UtcNow).TotalDays);
                Assert.Contains("PriceAndPeriod: \"Music plus price and period message: £4.99 " + days + "\"", shown);
                Assert.Contains("FreeTrialPricePeriod: \"\"", shown);
                Assert.Contains("SubscriptionHeading: \"Music plus active trial heading\"", shown);
            }
        }
    }
}
