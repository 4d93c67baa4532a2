/*
 * Tracks where the user is in the app and reports each move as a navigation user event. The
 * current page, sub page, control and source tag describe the source; ProcessEvent pairs them with
 * an optional target page and sub page. After each processed call the target page becomes the
 * current page, and the sub page and control are cleared, so callers register a control or sub
 * page just before the navigation it caused. Sign-in start and cancellation from the
 * authentication engine are fed through the same path.
 */
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors
{
    using System;
    using Account;
    using Account.Authentication;
    using UserHistory;

    public class NavigationAnalyticsCollector : INavigationAnalyticsCollector
    {
        private IAnalyticsEngine _analyticsEngine;
        private NavigationSubPage? _subPage;
        private NavigationControl? _control;
        private IAnalyticsSettings _settings;
        private IAuthenticationEngine _authenticationEngine;
        private string _sourceTag;

        public NavigationAnalyticsCollector(IAnalyticsEngine analyticsEngine, IAnalyticsSettings settings, IAuthenticationEngine authenticationEngine)
        {
            _analyticsEngine = analyticsEngine;
            _settings = settings;
            _authenticationEngine = authenticationEngine;
            // The sign-in start is recorded as a page navigation, so the page showing before
            // sign-in becomes the source of that event.
            _authenticationEngine.AuthenticationStarting += () => this.RegisterPage(NavigationPage.Signinmain);
            _authenticationEngine.AuthenticationFinished += this.HandleAuthenticationFinished;
        }


        private void HandleAuthenticationFinished(AuthStatus status)
        {
            if (status == AuthStatus.Cancelled)
            {
                // The control must be registered before RegisterEndPoint, because an end point
                // carries no page and ViolatedNavigationLaw rejects it unless a sub page or
                // control is set.
                RegisterControl(NavigationControl.Cancelbutton);
                RegisterEndPoint();
            }
        }
       
        public NavigationPage? CurrentPage { get; private set; }

        public void RegisterPage(NavigationPage page)
        {
            ProcessEvent(page);
        }

        public void RegisterSubpageNavigation(NavigationPage page, NavigationSubPage? subPage)
        {
            ProcessEvent(page, subPage);
            // Set after ProcessEvent, which clears _subPage, so the target sub page survives as
            // the source sub page of the next event.
            _subPage = subPage;
        }

        public void RegisterSubPage(NavigationSubPage subPage)
        {
            _subPage = subPage;
        }

        public void RegisterSourceTag(string sourceTag)
        {
            _sourceTag = sourceTag;
        }

        public void RegisterControl(NavigationControl control)
        {
            _control = control;
        }

        public void RegisterEndPoint()
        {
            ProcessEvent();
        }

        public NavigationFields CurrentNavigationAnalytics()
        {
            // Values not yet registered are reported as the enum value 0 rather than null.
            return new NavigationFields
            {
                SourcePage = CurrentPage.HasValue ? CurrentPage.Value : 0,
                SourceSubPage = _subPage.HasValue ? _subPage.Value : 0,
                SourceControl = _control.HasValue ? _control.Value : 0,
                SourceTag = _sourceTag
            };
        }

        public void RegisterSetEndPoint(NavigationPage page)
        {
            ProcessEvent(page);
        }

        private void ProcessEvent(NavigationPage? page = null, NavigationSubPage? subPage = null)
        {
            // When analytics is disabled nothing else runs, so CurrentPage does not advance and
            // any registered sub page or control stays set.
            if (!_settings.MusicAnalyticsEnabled)
            {
                return;
            }

            // No event is sent before the first page is known; the page is still stored below, so
            // the first registration only sets the starting point.
            if (CurrentPage.HasValue && !ViolatedNavigationLaw(page, subPage))
            {
                var userEvent = new UserEvent
                {
                    Action = UserEventAction.Navigation,
                    SourcePage = CurrentPage.Value.ToString()
                };

                if (page.HasValue)
                {
                    userEvent.NavigatePage = page.ToString();
                }

                if (subPage.HasValue)
                {
                    userEvent.NavigateSubPage = subPage.Value.ToString();
                }

                if (_subPage.HasValue)
                {
                    userEvent.SourceSubPage = _subPage.Value.ToString();
                }

                if (_control.HasValue)
                {
                    userEvent.SourceControl = _control.Value.ToString();
                }

                if (_sourceTag != null)
                {
                    userEvent.SourceTag = _sourceTag;
                }

                Logger.Info(
                    this, 
                    "Navigation Event: Source={0}:{1}:{2} Target={3}:{4}",
                    CurrentPage, _subPage, _control, page, subPage);

                this._analyticsEngine.Process(userEvent);
            }

            if (page != null)
            {
                CurrentPage = page;
                Logger.Debug(this, "CurrentPage = {0}", CurrentPage);
            }

            // Cleared whether or not an event was sent, so a control or sub page applies to one
            // navigation only.
            _subPage = null;
            _control = null;
        }

        private bool ViolatedNavigationLaw(NavigationPage? page, NavigationSubPage? subPage = null)
        {
            // Nullable equality treats two nulls as equal, so for example Home with no sub page to
            // Home with no sub page counts as self navigation.
            if (CurrentPage == page && _subPage == subPage)
            {
                Logger.Warning(
                    this,
                    "Illegal Self page navigation {0} to {1} and sub page navigation {2} to {3}",
                    CurrentPage, page, _subPage, subPage);

                return true;
            }

            // An end point with no target page needs some registered sub page or control, or there
            // would be nothing to report as its origin.
            if (page == null && _subPage == null && _control == null)
            {
                Logger.Warning(
                    this,
                    "No current page has been registered");

                return true;
            }

            return false;
        }
    }
}
