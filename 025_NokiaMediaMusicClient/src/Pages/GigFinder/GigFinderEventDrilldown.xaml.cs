/*
 * Shows one gig's details. On navigation the page reads the GigKey query value, subscribes to the
 * view model's PropertyChanged and only then initialises the view model with that key, so changes
 * raised during Initialise reach the handler. Once the forward-in animation finishes, it builds an
 * application bar whose buttons pass clicks to view model commands, and the directions button is
 * added only when the gig has coordinates. Later, a HasValidGig change enables or disables every
 * bar button, and HasTickets turning false drops the second pivot item. Leaving the page
 * unsubscribes the handler.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.Translations;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Shell;
using Nokia.Utilities.UI;

namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    public partial class GigFinderEventDrilldown : GigFinderEventDrilldownCore
    {
        public GigFinderEventDrilldown()
        {
            InitializeComponent();
        }

        protected override KernelLoaderFeatureSet KernelLoaderFeatureSet
        {
            get
            {
                return KernelLoaderFeatureSet.GigFinderDrilldown;
            }
        }

        /// <summary>
        /// Used to build application bar after the Page animations complete
        /// </summary>
        /// <param name="animationType">The animation scenario that just completed.</param>
        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);
            // The bar is built only after a forward-in animation; other animation types leave
            // ApplicationBar as it is.
            if (animationType == AnimationType.NavigateForwardIn)
            {
                BuildApplicationBar();
            }
        }

        protected override void DoNavigateToViewModel()
        {
            string gigKey;
            // If GigKey is absent, TryGetValue leaves gigKey null and Initialise receives null.
            NavigationContext.QueryString.TryGetValue("GigKey", out gigKey);
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            ViewModel.Initialise(gigKey);
            base.DoNavigateToViewModel();
        }

        protected override void DoNavigateFromViewModel()
        {
            // This pairs with the subscription in DoNavigateToViewModel, so each visit adds
            // exactly one handler.
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            base.DoNavigateFromViewModel();
        }

        private void BuildApplicationBar()
        {
            // Each button starts enabled or disabled from HasValidGig as it is at build time;
            // later changes arrive through ViewModelOnPropertyChanged.
            var directionsBtn = new InvokableApplicationBarButton(AppBarImageUri.MapButtonUri)
            {
                Text = Resource.ApplicationButtonDirections.SafeAppBarString(),
                IsEnabled = ViewModel.HasValidGig,
            };

            var shareBtn = new InvokableApplicationBarButton(AppBarImageUri.ShareButtonUri)
            {
                Text = Resource.ApplicationButtonShare.SafeAppBarString(),
                IsEnabled = ViewModel.HasValidGig,
            };

            var pinBtn = new InvokableApplicationBarButton(AppBarImageUri.PinButtonUri)
            {
                Text = Resource.ApplicationButtonPin.SafeAppBarString(),
                IsEnabled = ViewModel.HasValidGig,
            };

            // These lambdas read CurrentGig when clicked, not when the bar is built.
            directionsBtn.Click += (sender, e) => ViewModel.ShowEventDirectionsCommand.Execute(ViewModel.CurrentGig);

            shareBtn.Click += (sender, e) => ViewModel.EventShareNavigateCommand.Execute(null);

            pinBtn.Click += PinButtonClick;


            var saveBtn = new InvokableApplicationBarButton(AppBarImageUri.CalendarButtonUri)
            {
                Text = Resource.ApplicationButtonCalendar.SafeAppBarString(),
                IsEnabled = ViewModel.HasValidGig,
            };

            saveBtn.Click += (sender, e) => ViewModel.SaveGigAsAppointmentCommand.Execute(ViewModel.CurrentGig);

            // A fresh bar replaces any previous one, so buttons are never added twice.
            ApplicationBar = new ApplicationBar { Opacity = 0.999 };
            // Without coordinates the bar holds three buttons: share, pin and calendar.
            if (ViewModel.HasGigCoordinates)
            {
                ApplicationBar.Buttons.Add(directionsBtn);
            }
            ApplicationBar.Buttons.Add(shareBtn);
            ApplicationBar.Buttons.Add(pinBtn);
            ApplicationBar.Buttons.Add(saveBtn);
        }

        private void PinButtonClick(object sender, EventArgs e)
        {
            ViewModel.PinGigToStartCommand.Execute(ViewModel.CurrentGig);
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (ViewModel == null)
            {
                return;
            }

            switch (propertyChangedEventArgs.PropertyName)
            {
                case "HasTickets":
                    if (!ViewModel.HasTickets)
                    {
                        //Remove Tickets tab since there are no tickets available
                        if (GigDetailsPivot.Items.Count > 1)
                        {
                            // Index 1 is the second pivot item; with only one item nothing is
                            // removed.
                            GigDetailsPivot.Items.Remove(GigDetailsPivot.Items[1]);
                        }
                    }
                    break;
                case "HasValidGig":
                    // Before the bar exists the change is ignored, because BuildApplicationBar
                    // reads HasValidGig itself when it runs.
                    if (ApplicationBar != null)
                    {
                        // The cast in foreach holds because BuildApplicationBar adds only
                        // InvokableApplicationBarButton instances.
                        foreach (InvokableApplicationBarButton button in ApplicationBar.Buttons)
                        {
                            button.IsEnabled = ViewModel.HasValidGig;
                        }
                    }
                    break;
            }
        }
    }
}
