/*
 * Drives page navigation on the window's current Frame and keeps a stack of navigation parameters
 * alongside the frame's history, so the page being shown can read its own parameters through
 * CurrentNavigationParameters. The first navigation captures the frame's serialized navigation
 * state, and restoring that state later clears the history; NavigateHome does this, and so does
 * leaving FtuView. Navigating to the page already shown replaces the top parameters and reloads
 * the page instead of adding a history entry. Each navigation that reaches the frame raises
 * Navigating with the destination page's type name.
 */
using System;
using System.Collections.Generic;
using Nokia.Music.Features.Navigation;
using Nokia.Entertainment.Music.Client.Views;
using Nokia.Entertainment.Music.Client.Logging;
using Windows.UI.Xaml;
using Nokia.Entertainment.Music.Client.Views.Startup;
using Windows.UI.Xaml.Controls;
namespace Nokia.Entertainment.Music.Client.Models.Application
{
    internal sealed class NavigationService : INavigation, INavigating
    {
        /// <summary>
        /// Leaves home as the only history entry. For example, after A, B and C the stack holds
        /// three entries, and after NavigateHome it holds just MainPage's parameters for the given
        /// mode.
        /// </summary>
        public void NavigateHome(string mode)
        {
            var frame = Window.Current.Content as Frame;
            if (frame == null)
            {
                return;
            }

            // Must run before the reset below, which throws if no startup state was captured; on
            // the first navigation this is where that state is recorded.
            GetKnownPreNavigationState();

            _navigationParameters.Clear();
            INavigationParameters parameters = NavigationParameters.ForMode(mode);

            ResetNavigationStackToPreNavigationState();
            NavigateToCore<MainPage>(parameters);
        }

        public INavigationParameters CurrentNavigationParameters()
        {
            if (_navigationParameters == null)
            {
                throw new InvalidOperationException("This should always have been set in NavigateTo*()");
            }

            INavigationParameters parameters = null;
            // An empty stack yields null instead of throwing.
            if (_navigationParameters.Count > 0)
            {
                parameters = _navigationParameters.Peek();
            }

            return parameters;
        }

        public void NavigateTo<TPage>()
        {
            NavigateTo<TPage>(NavigationParameters.Empty());
        }

        public void NavigateTo<TPage>(INavigationParameters parameters)
        {
            // MainPage is sent through NavigateHome so that its history is reset first.
            if (typeof (TPage) == typeof(MainPage))
            {
                throw new InvalidOperationException("Use NavigateHome()");
            }

            NavigateToCore<TPage>(parameters);
        }

        public void NavigateTo(Type type, INavigationParameters parameters)
        {            
            NavigateToCoreType(type, parameters);
        }

        /// <summary>
        /// Pops the entry of the page being left, then tells the new top entry it is being returned
        /// to before the frame moves back. If the frame has no back entry, it falls back to
        /// MainPage, which pushes a fresh empty entry.
        /// </summary>
        public void NavigateBack()
        {
            // The pop happens even when there is no frame, so the stack can get shorter without a
            // navigation taking place.
            if (_navigationParameters.Count > 0)
            {
                _navigationParameters.Pop();
            }

            var frame = Window.Current.Content as Frame;

            if (frame == null)
            {
                return;
            }

            // Allow the now current control to cleanup the state associated with the page
            // that is being navigated away from.
            if (_navigationParameters.Count > 0)
            {
                INavigationParameters current = _navigationParameters.Peek();

                current.GoingBack();
            }

            if (frame.CanGoBack)
            {
                frame.GoBack();
                if (Navigating != null)
                {
                    // CurrentSourcePageType is read after GoBack, so the event reports the
                    // destination and not the page that was left.
                    Navigating(new Nokia.Music.Features.UserHistory.NavigationFields { NavigateUri = frame.CurrentSourcePageType.Name });
                }
            }
            else
            {
                NavigateToCore<MainPage>(NavigationParameters.Empty());
            }
        }

        /// <summary>
        /// Event to notify interested parties of navigation events.
        /// </summary>
        public event NavigationDelegate Navigating;

        public bool IsCurrentPage<TPage>()
        {
            var frame = Window.Current.Content as Frame;

            if (frame == null)
            {
                return false;
            }

            return frame.CurrentSourcePageType == typeof(TPage);
        }

        public string CurrentNavigationContext
        {
            get
            {
                var frame = Window.Current.Content as Frame;

                if (frame == null)
                {
                    return string.Empty;
                }

                // Keeps the last dot-separated segment; for example, "A.Views.AlbumView" gives
                // "AlbumView".
                string[] parts = (frame.SourcePageType.ToString()).Split('.');
                return parts[parts.Length-1];
            }
          
        }

        #region Private
        /// <summary>
        /// The top entry belongs to the current page: forward navigation pushes, back navigation
        /// pops, and same-page navigation replaces the top.
        /// </summary>
        readonly Stack<INavigationParameters> _navigationParameters = new Stack<INavigationParameters>();
        private void NavigateToCore<TPage>(INavigationParameters parameters)
        {
            var type = typeof(TPage);
            NavigateToCoreType(type, parameters);
        }

        private void NavigateToCoreType(Type type, INavigationParameters parameters)
        {
            var frame = Window.Current.Content as Frame;
            GetKnownPreNavigationState();

            if (frame == null)
            {
                return;
            }

            // Leaving the first-time-use screen wipes the history, so going back cannot return to
            // it.
            if (frame.CurrentSourcePageType == typeof(FtuView))
            {
                ResetNavigationStackToPreNavigationState();
            }

            if (frame.CurrentSourcePageType == type)
            {
                // Navigation to the same page when on back, causes a Push and Pop operation
                if (_navigationParameters.Count > 0)
                {
                    _navigationParameters.Pop();
                }

                _navigationParameters.Push(parameters);

                parameters.Refresh();

                // Pop the parameters and then ask current page to push the parameters
                string value = frame.GetNavigationState();
                frame.SetNavigationState(value);
            }
            else
            {
                // Pushed before Navigate so the parameters are already on top when the new page
                // loads.
                _navigationParameters.Push(parameters);
                frame.Navigate((Type)type);
            }

            if (Navigating != null)
            {
                Navigating(new Nokia.Music.Features.UserHistory.NavigationFields { NavigateUri = type.Name });
            }
        }

        /// <summary>
        /// Set once; the captured state then stays the same for the life of this instance.
        /// </summary>
        private bool _initialiseStackResetDone;
        private string _initialiseStackResetValue;
        
        /// <summary>
        /// Returns immediately after the first call, so later navigations never overwrite the
        /// startup state.
        /// </summary>
        private void GetKnownPreNavigationState()
        {
            if (_initialiseStackResetDone)
            {
                return;
            }

            _initialiseStackResetDone = true;
            var frame = Window.Current.Content as Frame;
            _initialiseStackResetValue = frame.GetNavigationState();
        }

        private void ResetNavigationStackToPreNavigationState()
        {
            if (!_initialiseStackResetDone)
            {
                throw new InvalidOperationException("GetKnownPreNavigationState has not been called");
            }

            var frame = Window.Current.Content as Frame;
            // Note:
            // Setting the Navigation state clears the stack - though it has to be the state from when the app was
            // fired up - can't call it with null.
            frame.SetNavigationState(_initialiseStackResetValue);
        }

        #endregion
    }
}
