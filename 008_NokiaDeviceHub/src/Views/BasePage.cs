using System;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.ViewModels;

namespace Nokia.DeviceHub.Views
{
    /// <summary>
    /// Represents a base class for own pages
    /// </summary>
    public class BasePage : PhoneApplicationPage, IDisposable
    {
        private const double HIDDEN_OPACITY = 0.0;
        private const double VISIBLE_OPACITY = 1.0;
        /// <summary>
        /// Milliseconds to wait after a relaunch before the page is forced visible.
        /// </summary>
        private const int SHOW_TIMEOUT = 500;
        /// <summary>
        /// Length of the fade-in in milliseconds.
        /// </summary>
        private const int SHOW_ANIMATION_DURATION = 300;

        /// <summary>
        /// Dependency property for the root opacity
        /// </summary>
        public static readonly DependencyProperty RootOpacityProperty = DependencyProperty.Register(
            "RootOpacity",
            typeof(double),
            typeof(BasePage),
            new PropertyMetadata(VISIBLE_OPACITY, OnRootOpacityChanged));

        private bool disposed;
        /// <summary>
        /// True between navigating to the page and a cancelled navigation away; decides whether
        /// Show fades in or snaps visible.
        /// </summary>
        private bool onThePage;
        private Timer forceShowTimer;
        private IDeviceHubAnalytics analytics;
        private BaseViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePage" /> class
        /// </summary>
        public BasePage()
        {
            analytics = ((App)Application.Current).Analytics;
        }

        /// <summary>
        /// Gets or sets the opacity
        /// </summary>
        public double RootOpacity
        {
            get
            {
                return (double)GetValue(RootOpacityProperty);
            }

            set
            {
                SetValue(RootOpacityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the view model
        /// </summary>
        protected BaseViewModel ViewModel
        {
            get
            {
                return viewModel;
            }

            set
            {
                viewModel = value;
            }
        }

        /// <summary>
        /// Gets the analytics component
        /// </summary>
        protected IDeviceHubAnalytics Analytics
        {
            get
            {
                return analytics;
            }
        }

        /// <summary>
        /// Hides the page
        /// </summary>
        public void Hide()
        {
            RootOpacity = HIDDEN_OPACITY;
        }

        /// <summary>
        /// Shows the page
        /// </summary>
        public void Show()
        {
            // On the page, Show cancels any pending forced show and fades in; off the page it
            // simply sets full opacity without animating.
            if (onThePage)
            {
                DisposeTimer();
                CreateShowAnimation();
            }
            else
            {
                RootOpacity = VISIBLE_OPACITY;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the object
        /// </summary>
        /// <param name="dispose">True if we should dispose</param>
        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                // Marked disposed first so a timer callback already queued on the dispatcher does
                // not show the page afterwards.
                this.disposed = true;
                this.DisposeTimer();
            }
        }

        #endregion

        /// <summary>
        /// Handles navigation to the page
        /// </summary>
        /// <param name="e">Navigation events</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            ((App)Application.Current).Load();
            onThePage = true;

            // After a relaunch the page starts hidden and a one-shot timer shows it after
            // SHOW_TIMEOUT, so it fades in instead of appearing at once.
            if (((App)Application.Current).Navigator.AppWasReLaunched)
            {
                Hide();
                // Any earlier timer is dropped so repeated navigation never leaves two timers
                // running.
                DisposeTimer();
                // Timeout.Infinite as the period makes the timer fire once.
                forceShowTimer = new Timer(new TimerCallback(ShowTimerCallback), null, SHOW_TIMEOUT, Timeout.Infinite);
            }
            else
            {
                Show();
            }

            Analytics.EnterScreen(this.GetType().Name);
            base.OnNavigatedTo(e);

            ((App)Application.Current).ContentService.DiscoveryControl.UserActivity();
        }

        /// <summary>
        /// Handles navigation away from the page
        /// </summary>
        /// <param name="e">The event args for Navigating</param>
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            Tracer.Trace(
                    "Navigating from " + ToString(),
                    TRACE_ZONE.UI);

            // Cleanup runs only when the navigation was cancelled; onThePage is left true
            // otherwise.
            if (e.Cancel)
            {
                Tracer.Trace(
                        "Navigating was canceled",
                        TRACE_ZONE.UI);
                onThePage = false;
                base.OnNavigatingFrom(e);
                DisposeTimer();
            }
        }

        /// <summary>
        /// Dependency property callback for opacity
        /// </summary>
        /// <param name="d">Dependency objects</param>
        /// <param name="e">Event properties</param>
        private static void OnRootOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The page opacity is mirrored into the view model, which CreateShowAnimation later
            // reads as its starting point.
            BasePage page = (BasePage)d;
            BaseViewModel viewModel = page.ViewModel;

            if (null != viewModel)
            {
                viewModel.RootOpacity = (double)e.NewValue;
            }
        }

        /// <summary>
        /// Callback for the force show timer
        /// </summary>
        /// <param name="state">Timer state</param>
        private void ShowTimerCallback(object state)
        {
            // The timer callback runs off the UI thread, so Show is marshalled through the
            // Dispatcher; the timer is released first since it fires only once.
            DisposeTimer();
            Dispatcher.BeginInvoke(() =>
                {
                    if (!this.disposed)
                    {
                        Show();
                    }
                });
        }

        /// <summary>
        /// Disposes the show timer.
        /// </summary>
        private void DisposeTimer()
        {
            if (null != forceShowTimer)
            {
                forceShowTimer.Dispose();
                forceShowTimer = null;
            }
        }

        /// <summary>
        /// Creates a show animation if we are not already fully shown
        /// </summary>
        private void CreateShowAnimation()
        {
            // An already fully visible page is not animated again.
            if (RootOpacity < VISIBLE_OPACITY)
            {
                // Without a view model the fade starts from fully hidden, e.g. 0.0 to 1.0 over 300
                // ms.
                double currentOpacity = (null != ViewModel) ? ViewModel.RootOpacity : HIDDEN_OPACITY;
                Duration animDuration = new Duration(TimeSpan.FromMilliseconds(SHOW_ANIMATION_DURATION));

                var opacityAnimation = new System.Windows.Media.Animation.DoubleAnimation()
                {
                    From = currentOpacity,
                    To = VISIBLE_OPACITY,
                    Duration = animDuration
                };

                var storyboard = new System.Windows.Media.Animation.Storyboard()
                {
                    Duration = animDuration
                };

                storyboard.Children.Add(opacityAnimation);
                System.Windows.Media.Animation.Storyboard.SetTarget(opacityAnimation, this);
                // The property path is taken from the RootOpacity expression, so renaming the
                // property keeps the animation target correct.
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(
                            DHObject.GetPropertyName(() => RootOpacity)));

                storyboard.Begin();
            }
        }
    }
}
