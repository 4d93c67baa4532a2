// Launcher of the tablet music app on the WinRT stand-in (the OS's part only): points the app's settings at this
// machine's stand-ins, each the one its setting names or else one started here on a free port: the music service
// (MUSIC_API_BASE_URL; else on its usual port 8801 when free, its token key and users kept in the app-data folder),
// sign-in (NOA_SERVER_URL), payment (OPE_SERVICE_BASE_URL) and the net promoter score survey (NPS_SURVEY_URL); then
// creates the real App, raises the launch activation (OnLaunched) as Windows does, shows the window's content, then
// runs the command loop (stdin, or the script file given): show, tap, type, pick, menu, back, open URI, wait, quit,
// plus search TEXT (search charm), settings (settings charm), share, select LIST N, suspend. A fresh tablet gets the
// sample music library beside the program; at the end it prints the user history the music stand-in received.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Nokia.Music.Private.Settings;
using StandIn.WinRT;

namespace TabletMusic.Launcher
{
    public static class Program
    {
        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        public static int Main(string[] args)
        {
            // TABLET_TRACE=1 prints every exception as it is thrown (to stderr), for finding
            // failures the command loop reports only by their outer message.
            if (Environment.GetEnvironmentVariable("TABLET_TRACE") == "1")
            {
                AppDomain.CurrentDomain.FirstChanceException += (sender, e) =>
                    Console.Error.WriteLine("[trace] " + e.Exception.GetType().Name + ": " + e.Exception.Message + "\n" + e.Exception.StackTrace);
            }

            // A Windows user always has a language and region; where this machine has none (the invariant culture,
            // e.g. LANG=C), the tablet is set up as a UK English one.
            if (string.IsNullOrEmpty(CultureInfo.CurrentCulture.Name))
            {
                var culture = new CultureInfo("en-GB");
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
            }

            // The package folder: the pages' .xaml and the app's content sit beside the program.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);

            MusicService.MusicServiceHost musicService = null;
            string data = Path.GetDirectoryName(Windows.Storage.ApplicationData.Current.LocalFolder.Path);
            string musicUsers = Path.Combine(data, "musicservice-users.json");
            if (MusicServiceEndpoint.BaseUrl == null)
            {
                // The stand-in keeps its token key and its users (with their play sessions, favourites and history)
                // beside the tablet's data, so what the tablet keeps of them stays valid in a later run on this folder.
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(MusicService.UserStore.TokenKeySetting)))
                {
                    Environment.SetEnvironmentVariable(MusicService.UserStore.TokenKeySetting, MusicService.UserStore.KeptTokenKey(data));
                }

                musicService = new MusicService.MusicServiceHost();
                musicService.RequestAnswered += line => Console.Error.WriteLine("[music service] " + line);
                try
                {
                    musicService.Start(MusicService.Program.DefaultPort);
                }
                catch (System.Net.HttpListenerException)
                {
                    // The usual port is taken (another copy runs): any free port does as well.
                    musicService.Start(0);
                }

                musicService.Users.Load(musicUsers);
                MusicServiceEndpoint.BaseUrl = musicService.BaseAddress;
                Console.Error.WriteLine("[music service] " + musicService.BaseAddress);
            }

            // The app's settings that name a page of the music service read its address from the environment.
            Environment.SetEnvironmentVariable(MusicServiceEndpoint.BaseUrlVariable, MusicServiceEndpoint.BaseUrl.TrimEnd('/'));

            SignInService.SignInServiceHost signIn = null;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NOA_SERVER_URL")))
            {
                var accounts = SignInService.AccountStore.Load();
                if (string.IsNullOrEmpty(accounts.Data.TokenKey))
                {
                    // A sign-in service keeps its key across restarts, so a tablet signed in on an earlier run stays
                    // signed in (the stand-in seals its tokens with this key).
                    accounts.Data.TokenKey = "tablet-launcher-sign-in-stand-in";
                }

                signIn = new SignInService.SignInServiceHost(accounts);
                signIn.Log = line => Console.Error.WriteLine("[sign-in] " + line);
                signIn.Start(0);
                Environment.SetEnvironmentVariable("NOA_SERVER_URL", signIn.BaseAddress);
                Console.Error.WriteLine("[sign-in] " + signIn.BaseAddress);
                if (musicService != null)
                {
                    // A signed-in user calls the music service with the sign-in service's token, which the music
                    // service takes as that account's user (the two stand-ins check it between them).
                    musicService.Users.ExternalTokenAccount = token =>
                    {
                        var grant = signIn.Tokens.Read(token, SignInService.TokenGrant.AccessToken);
                        return grant == null ? null : grant.AccountId;
                    };
                }
            }

            PaymentService.PaymentServiceHost payment = null;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("OPE_SERVICE_BASE_URL")))
            {
                // The payment service stand-in answers unpaid: every payment is refused.
                payment = new PaymentService.PaymentServiceHost();
                payment.Start(0);
                Environment.SetEnvironmentVariable("OPE_SERVICE_BASE_URL", payment.BaseAddress);
                Console.Error.WriteLine("[payment] " + payment.BaseAddress);
            }

            NetPromoterScore.SurveyHost survey = null;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NPS_SURVEY_URL")))
            {
                // The net promoter score survey server (the feedback flyout's answers).
                survey = new NetPromoterScore.SurveyHost();
                survey.Log = line => Console.Error.WriteLine("[nps] " + line);
                survey.Start(0);
                Environment.SetEnvironmentVariable("NPS_SURVEY_URL", survey.BaseAddress);
                Console.Error.WriteLine("[nps] " + survey.BaseAddress);
            }

            if (MusicServiceEndpoint.ClientToken == null)
            {
                // The stand-in accepts any client token; the app's own token ships encoded and is not decoded here.
                MusicServiceEndpoint.ClientToken = "local";
            }

            // A fresh tablet's music library (unless WINRT_MUSIC_LIBRARY names one): the sample songs beside the program.
            string library = Path.Combine(Path.GetDirectoryName(Windows.Storage.ApplicationData.Current.LocalFolder.Path), "MusicLibrary");
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WINRT_MUSIC_LIBRARY")) && !Directory.Exists(library))
            {
                CopyFolder(Path.Combine(AppContext.BaseDirectory, "MusicLibrary"), library);
            }

            try
            {
                var host = new WinRtHost();
                // `back` goes back as the app's back button does: through the app's navigation service, which also
                // drops the page parameters of the page left (the pages' own back button is not in their XAML).
                var navigation = typeof(Nokia.Entertainment.Music.Client.App).Assembly
                    .GetType("Nokia.Entertainment.Music.Client.DependencyInjection.Kernel_Navigation")
                    .GetMethod("Get", BindingFlags.Static | BindingFlags.NonPublic);
                host.GoBack = () => ((Nokia.Music.Features.Navigation.INavigation)navigation.Invoke(null, null)).NavigateBack();
                host.Launch(() => new Nokia.Entertainment.Music.Client.App());
                return host.RunCommands(args);
            }
            finally
            {
                if (musicService != null)
                {
                    // What the user history received (scrobbles, thumbs, skips) during the run, one event a line.
                    foreach (var user in musicService.Users.Snapshot())
                    {
                        foreach (var item in user.History.ToArray())
                        {
                            Console.Error.WriteLine("[music service] history " + user.Id + ": " + item.ToString(Newtonsoft.Json.Formatting.None));
                        }
                    }

                    musicService.Users.Save(musicUsers);
                    musicService.Stop();
                }

                if (signIn != null)
                {
                    signIn.Stop();
                }

                if (payment != null)
                {
                    payment.Stop();
                }

                if (survey != null)
                {
                    survey.Stop();
                }
            }
        }
    }
}
