using System;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    /// <summary>
    /// Provides a mechanism to report user history navigation events in a thread safe manner.
    /// </summary>
    public class NavigationAnalyticsCollector : INavigationAnalyticsCollector
    {
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly IAnalyticsSettings _settings;
        private readonly IAuthenticationEngine _authenticationEngine;
        private readonly INavigationCurrentPage _navigationCurrentPage;
        private NavigationSubPage? _subPage;
        private NavigationControl? _control;
        private string _sourceTag;
        private int? _sourceIndex;
        private string _id;

        private IDispatcher _dispatcher;

        /// <summary>
        /// Initialises a new instance of the <see cref="NavigationAnalyticsCollector"/> class.
        /// </summary>
        /// <param name="analyticsEngine">An instance of <see cref="IAnalyticsEngine"/>.</param>
        /// <param name="settings">An instance of <see cref="IAnalyticsSettings"/>.</param>
        /// <param name="authenticationEngine">An instance of <see cref="IAuthenticationEngine"/>.</param>
        /// <param name="navigationCurrentPage">An instance of <see cref="INavigationCurrentPage"/>.</param>
        /// <param name="dispatcher">An instance of <see cref="IDispatcher"/>.</param>
        public NavigationAnalyticsCollector(IAnalyticsEngine analyticsEngine, IAnalyticsSettings settings, IAuthenticationEngine authenticationEngine, INavigationCurrentPage navigationCurrentPage, IDispatcher dispatcher)
        {
            this._analyticsEngine = analyticsEngine;
            this._settings = settings;
            this._authenticationEngine = authenticationEngine;
            this._navigationCurrentPage = navigationCurrentPage;

            // Signing in starts by registering the sign-in page, so later sign-in controls are
            // reported with it as the source page.
            _authenticationEngine.AuthenticationStarting += () => 
            {
                RegisterPage(NavigationPage.Signinmain);                
            };

            // The chosen control and the endpoint are registered together in one handler, so a
            // click yields exactly one navigation event with that control as source.
            _authenticationEngine.NativeSigninChosen += navControl =>
            {
                // to stop each click registering a sub page \ control (which will mess up engine)
                RegisterControl(navControl);
                RegisterEndPoint();
            };

            _authenticationEngine.AuthenticationFinished += HandleAuthenticationFinished;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Gets or sets the current page.
        /// </summary>
        public NavigationPage? CurrentPage 
        { 
            get { return _navigationCurrentPage.CurrentPage; }
            private set { _navigationCurrentPage.CurrentPage = value; } 
        }

        /// <summary>
        /// Only a cancelled sign-in is reported here, as a cancel button click with no target page;
        /// other statuses send nothing.
        /// </summary>
        private void HandleAuthenticationFinished(AuthStatus status)
        {
            if (status == AuthStatus.Cancelled)
            {
                RegisterControl(NavigationControl.Cancelbutton);
                RegisterEndPoint();
            }
            
        }
        
        /// <summary>
        /// Registers a navigation page.
        /// </summary>
        /// <param name="page">The <see cref="NavigationPage"/> to regsiter.</param>
        public void RegisterPage(NavigationPage page)
        {
            ProcessEvent(page);
        }

        /// <summary>
        /// Registers a navigation part page and sub part page.
        /// </summary>
        /// <param name="page">The <see cref="NavigationPage"/> to register.</param>
        /// <param name="subPage">The <see cref="NavigationSubPage"/> to register.</param>
        public void RegisterSubpageNavigation(NavigationPage page, NavigationSubPage? subPage)
        {
            // The event sets the sub page as it is queued, so it becomes the source sub page of
            // the next event rather than of this one.
            ProcessEvent(page, subPage);
        }

        /// <summary>
        /// Registers a navigation sub page.
        /// </summary>
        /// <param name="subPage">The <see cref="NavigationSubPage" /> to register on.</param>
        public void RegisterSubPage(NavigationSubPage subPage)
        {
            // Only stored: it is used as the source sub page of the next event and cleared once
            // that event is queued.
            _subPage = subPage;
        }

        /// <summary>
        /// Registers a navigation source tag.
        /// </summary>
        /// <param name="sourceTag">The name of the item registering.</param>
        public void RegisterSourceTag(string sourceTag)
        {
            _sourceTag = sourceTag;          
        }

        /// <summary>
        /// Registers a navigation source index.
        /// </summary>
        /// <param name="index">Position of element within parent UI Control.</param>
        public void RegisterSourceIndex(int index)
        {
            _sourceIndex = index;      
        }

        /// <summary>
        /// Registers a navigation control.
        /// </summary>
        /// <param name="control">The <see cref="NavigationControl"/> to register on.</param>
        public void RegisterControl(NavigationControl control)
        {
            _control = control;
        }

        /// <summary>
        /// Stored until the next event, sent as its TargetId, then cleared.
        /// </summary>
        public void RegisterTargetId(string id)
        {
            _id = id;
        }

        /// <summary>
        /// Registers a navigation end point.
        /// </summary>
        public void RegisterEndPoint()
        {
            ProcessEvent();
        }

        /// <summary>
        /// Gives a snapshot of the pending source state so it can be attached to an event built
        /// elsewhere, such as a download; unset values become Undefined, and nothing is cleared.
        /// </summary>
        public NavigationFields CurrentNavigationAnalytics()
        {
            var fields = new NavigationFields();

            fields.SourcePage = CurrentPage.HasValue ? CurrentPage.Value : NavigationPage.Undefined;
            fields.SourceSubPage = _subPage.HasValue ? _subPage.Value : NavigationSubPage.Undefined;
            fields.SourceControl = _control.HasValue ? _control.Value : NavigationControl.Undefined;
            fields.SourceTag = _sourceTag;
            fields.SourceIndex = _sourceIndex;

            return fields;
        }

        /// <summary>
        /// Registers a navigation set endpoint.
        /// </summary>
        public void RegisterSetEndPoint(NavigationPage page)
        {
            ProcessEvent(page);
        }

        /// <summary>
        /// Sent straight away on the calling thread, using only the given page and control; pending
        /// source state is neither read nor cleared.
        /// </summary>
        public void ProcessAuxNavigation(NavigationPage page, NavigationControl control)
        {
            if (!_settings.MusicAnalyticsEnabled)
            {
                return;
            }

            var analyticsInfo = new UserEvent
            {
                Action = UserEventAction.Navigation,
                SourcePage = page.ToString(),
                SourceControl = control.ToString()
            };

            Logger.Info(this, "Navigation Auxilary Event: Source={0}:{1}", page, control);

            this._analyticsEngine.Process(analyticsInfo);
        }

        /// <summary>
        /// Runs on the background through the dispatcher; the pending state is taken and cleared on
        /// the calling thread, so registrations made after the call are kept for the next event.
        /// With analytics off, nothing is sent, the current page is not moved and pending state is
        /// kept.
        /// </summary>
        private void ProcessEvent(NavigationPage? page = null, NavigationSubPage? subPage = null)
        {
            bool enabled = this._settings.MusicAnalyticsEnabled;
            NavigationSubPage? sourceSubPage = _subPage;
            NavigationControl? control = _control;
            string sourceTag = _sourceTag;
            int? sourceIndex = _sourceIndex;
            string id = _id;

            if (enabled)
            {
                // clear state; a sub page navigated to becomes the source of the next event
                _subPage = subPage;
                _control = null;
                _sourceTag = null;
                _sourceIndex = null;
                _id = null;
            }

            _dispatcher.ToBackground(() =>
            {

                if (enabled)
                {
                    // No event is sent until a first page is known; that first call only sets the
                    // current page below.
                    if (this.CurrentPage.HasValue && !this.ViolatedNavigationLaw(page, subPage, sourceSubPage, control))
                    {
                        var analyticsInfo = new UserEvent
                        {
                            //source
                            Action = UserEventAction.Navigation,
                            SourcePage = this.CurrentPage.Value.ToString(),
                            SourceTag = sourceTag,
                            TargetId = id
                        };


                        if (page != null)
                        {
                            analyticsInfo.NavigatePage = page.ToString();
                        }

                        if (subPage != null)
                        {
                            analyticsInfo.NavigateSubPage = subPage.Value.ToString();
                        }

                        if (sourceSubPage != null)
                        {
                            analyticsInfo.SourceSubPage = sourceSubPage.Value.ToString();
                        }

                        if (control != null)
                        {
                            analyticsInfo.SourceControl = control.Value.ToString();
                        }

                        if (sourceIndex != null)
                        {
                            analyticsInfo.SourceIndex = sourceIndex;
                        }

                        Logger.Info(this, "Navigation Event: Source={0}:{1}:{2} Target={3}:{4}",
                            this.CurrentPage,
                            sourceSubPage,
                            control,
                            page,
                            subPage);

                        this._analyticsEngine.Process(analyticsInfo);
                    }

                    // The current page moves even when the event was held back as illegal, so
                    // later events keep the right source.
                    if (page != null)
                    {
                        CurrentPage = page.Value;
                        Logger.Debug(this, "CurrentPage = {0}", CurrentPage);
                    }
                }
            });
        }

        /// <summary>
        /// True blocks the event. Example: current page Home with no sub page, registering Home
        /// again with no sub page is a self navigation and is blocked.
        /// </summary>
        private bool ViolatedNavigationLaw(NavigationPage? page, NavigationSubPage? subPage, NavigationSubPage? sourceSubPage, NavigationControl? control)
        {
            if (this.CurrentPage == page && sourceSubPage == subPage)
            {
                Logger.Warning(this, "Illegal Self page navigation {0} to {1} and sub page navigation {2} to {3}", CurrentPage, page, sourceSubPage, subPage);
                return true;
            }

            // An endpoint with nothing registered (no target page, sub page or control) would
            // carry no information, so it is blocked.
            if (page == null && sourceSubPage == null && control == null)
            {
                Logger.Warning(this, "No current page has been registered");
                return true;
            }

            return false;
        }
    }
}
