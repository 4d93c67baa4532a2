/*
 * First-time-use welcome page. On arrival it makes sure it sits at its plain URI with an empty
 * back stack, then binds FirstTimeUseViewModel. When the taste profile check starts, it runs a
 * timeout storyboard and reports expiry to the view model. On leaving, it unhooks its handlers and
 * clears the back stack.
 */
using Nokia.Utilities.Logging;
using Microsoft.Phone.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.ViewModels.FTU;
using Nokia.Media.MusicClient.DependencyInjection;
using System.ComponentModel;

namespace Nokia.Media.MusicClient.Pages.FTU
{
    public partial class WelcomePrompt : PhoneApplicationPage
    {
        /// <summary>
        /// Stays null until OnNavigatedTo runs, which is why OnNavigatedFrom checks it before
        /// unhooking.
        /// </summary>
        private FirstTimeUseViewModel _viewModel = null;

        public WelcomePrompt ()
        {
            InitializeComponent ();
        }

        protected override void OnNavigatedFrom ( NavigationEventArgs e )
        {
            // The view model comes from the shared locator and outlives the page, so its event
            // would otherwise keep calling this page after it is gone.
            if ( _viewModel != null && _viewModel.TasteProfile != null )
                _viewModel.TasteProfile.PropertyChanged -= OnTasteProfilePropertyChanged;

            // Removing a handler that was never added does nothing, so this is fine even if no
            // check ever started.
            TimeoutTimer.Completed -= OnTimeoutTimerCompleted;
            base.OnNavigatedFrom ( e );
            PurgeBackEntries();
        }

        protected override void OnNavigatedTo ( NavigationEventArgs e )
        {
            //make sure nobody can go back to this page.
            if (e.Uri.ToString() != "/Pages/FTU/WelcomePrompt.xaml")
            {
                // Arriving with any other URI, such as one with a query string, starts a fresh
                // navigation to the plain URI, but the setup below still runs for this instance.
                NavigationService.Navigate(new Uri("/Pages/FTU/WelcomePrompt.xaml", UriKind.Relative));
            }
            else
            {
                while (NavigationService.RemoveBackEntry() != null) ;
            }
            _viewModel = ViewModelLocator.FirstTimeUseViewModel;

            // The kernel has to be loaded before binding, because the view model and its
            // TasteProfile are read right after.
            _viewModel.EnsureKernelLoaded();
            this.DataContext = _viewModel;
            _viewModel.TasteProfile.PropertyChanged += OnTasteProfilePropertyChanged;
        }

        void OnTasteProfilePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The timer starts only when the flag changes and is now true; a change back to false
            // does not stop it.
            if (e.PropertyName == "IsCheckingTasteProfile" && _viewModel.TasteProfile.IsCheckingTasteProfile)
            {
                TimeoutTimer.Completed += OnTimeoutTimerCompleted;
                TimeoutTimer.Begin();
            }
        }

        void OnTimeoutTimerCompleted(object sender, EventArgs e)
        {
            _viewModel.OnTasteProfileTimeout();
        }

        private void PurgeBackEntries()
        {
            // Nothing else should be able to leave any trace of activity on the backstack other than the MainPage
            while( this.NavigationService.BackStack.Count() != 0 )
            {
                // Empties the back stack one entry at a time until BackStack reports none left.
                this.NavigationService.RemoveBackEntry();                    
            }
        }

    }
}
