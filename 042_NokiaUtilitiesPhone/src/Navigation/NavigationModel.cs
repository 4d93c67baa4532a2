namespace Nokia.Utilities.Phone.Navigation
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Tasks;
    using Nokia.Utilities.Phone.Application;

    /// <summary>
    /// INavigationModel over the application's frame. Every frame call is made on the UI thread.
    /// </summary>
    public class NavigationModel : INavigationModel, INativeNavigation
    {
        private readonly INavigationHost host;
        private readonly IApplicationDispatcherService dispatcher;
        private readonly object syncRoot = new object();
        private PhoneApplicationFrame hookedFrame;
        private Action afterNextNavigation;

        public NavigationModel(INavigationHost host, IApplicationDispatcherService dispatcher)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            this.host = host;
            this.dispatcher = dispatcher;
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public bool CanGoBack
        {
            get { return this.Frame.CanGoBack; }
        }

        public string CurrentPage
        {
            get { return PathOf(this.Frame.CurrentSource); }
        }

        public string MostRecentPage
        {
            get
            {
                var entry = this.Frame.BackStack.FirstOrDefault();
                return entry == null ? null : PathOf(entry.Source);
            }
        }

        private PhoneApplicationFrame Frame
        {
            get { return this.HookFrame(); }
        }

        private PhoneApplicationFrame HookFrame()
        {
            var frame = this.host.RootFrame;
            if (frame == null)
            {
                throw new InvalidOperationException("The application has no frame yet.");
            }

            lock (this.syncRoot)
            {
                if (!ReferenceEquals(frame, this.hookedFrame))
                {
                    if (this.hookedFrame != null)
                    {
                        this.hookedFrame.Navigated -= this.OnFrameNavigated;
                    }

                    frame.Navigated += this.OnFrameNavigated;
                    this.hookedFrame = frame;
                }
            }

            return frame;
        }

        /// <summary>
        /// The page path of a navigation address: "/Pages/A.xaml?x=1" gives "/Pages/A.xaml".
        /// </summary>
        public static string PathOf(Uri uri)
        {
            if (uri == null)
            {
                return null;
            }

            var text = uri.OriginalString;
            var query = text.IndexOf('?');
            return query < 0 ? text : text.Substring(0, query);
        }

        /// <summary>
        /// Fills the page's placeholders with the arguments, each escaped for use in a query.
        /// </summary>
        public static Uri BuildUri(string page, object[] args)
        {
            if (string.IsNullOrEmpty(page))
            {
                throw new ArgumentNullException("page");
            }

            if (args != null && args.Length > 0)
            {
                var escaped = args.Select(a => (object)Uri.EscapeDataString(Convert.ToString(a, CultureInfo.InvariantCulture) ?? string.Empty)).ToArray();
                page = string.Format(CultureInfo.InvariantCulture, page, escaped);
            }

            return new Uri(page, UriKind.Relative);
        }

        public void GoBack(bool useTransition = true)
        {
            // The host plays no page transitions, so useTransition changes nothing here.
            this.dispatcher.UiDispatch(() =>
            {
                if (this.Frame.CanGoBack)
                {
                    this.Frame.GoBack();
                }
            });
        }

        public void NavigateTo(string page, params object[] args)
        {
            var uri = BuildUri(page, args);
            this.dispatcher.UiDispatch(() => this.Frame.Navigate(uri));
        }

        public void NavigateToAndReplace(string page, params object[] args)
        {
            var uri = BuildUri(page, args);
            this.dispatcher.UiDispatch(() =>
            {
                var frame = this.Frame;
                var hadPage = frame.CurrentSource != null;
                if (hadPage)
                {
                    this.OnNavigatedDoOnce(() =>
                    {
                        if (frame.CanGoBack)
                        {
                            frame.RemoveBackEntry();
                        }
                    });
                }

                frame.Navigate(uri);
            });
        }

        public void NavigateToDeepLink(Uri deepLink)
        {
            if (deepLink == null)
            {
                throw new ArgumentNullException("deepLink");
            }

            if (!deepLink.IsAbsoluteUri)
            {
                this.dispatcher.UiDispatch(() => this.Frame.Navigate(deepLink));
                return;
            }

            if (deepLink.Scheme == Uri.UriSchemeHttp || deepLink.Scheme == Uri.UriSchemeHttps)
            {
                new WebBrowserTask { Uri = deepLink }.Show();
                return;
            }

            // The phone hands the application's own protocol links to its URI mapper this way.
            var protocolPage = new Uri("/Protocol?encodedLaunchUri=" + Uri.EscapeDataString(deepLink.OriginalString), UriKind.Relative);
            this.dispatcher.UiDispatch(() => this.Frame.Navigate(protocolPage));
        }

        public void OnNavigatedDoOnce(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // The frame's navigations must be watched for the action to run.
            if (this.host.RootFrame != null)
            {
                this.HookFrame();
            }

            lock (this.syncRoot)
            {
                this.afterNextNavigation += action;
            }
        }

        public void RemoveBackEntry()
        {
            this.dispatcher.UiDispatch(() =>
            {
                if (this.Frame.CanGoBack)
                {
                    this.Frame.RemoveBackEntry();
                }
            });
        }

        public void RemoveBackEntryUntil(string page, string fallbackPage)
        {
            this.dispatcher.UiDispatch(() =>
            {
                var frame = this.Frame;
                if (frame.BackStack.Any(entry => PathOf(entry.Source) == page))
                {
                    while (PathOf(frame.BackStack.First().Source) != page)
                    {
                        frame.RemoveBackEntry();
                    }

                    frame.GoBack();
                    return;
                }

                this.OnNavigatedDoOnce(() =>
                {
                    while (frame.CanGoBack)
                    {
                        frame.RemoveBackEntry();
                    }
                });
                frame.Navigate(BuildUri(fallbackPage, null));
            });
        }

        private void OnFrameNavigated(object sender, NavigationEventArgs e)
        {
            Action pending;
            lock (this.syncRoot)
            {
                pending = this.afterNextNavigation;
                this.afterNextNavigation = null;
            }

            if (pending != null)
            {
                pending();
            }

            var handler = this.Navigated;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
