/*
 * Code-behind for the main hub page. Loading binds the page to MainViewModel, wires the app bar
 * and lyrics view models once per page instance, mirrors the app bar's open state, awaits the
 * inbox refresh and then scrolls the hub according to any launch mode. The bottom app bar's IsOpen
 * and AppBarViewModel.AppBarOpen are kept in step both ways: the Opened and Closed handlers write
 * the view model, and its PropertyChanged handler writes the control. Other handlers scroll the
 * hub on first use or when lyrics open, move the background with horizontal scrolling, and report
 * newly visible sections to the view model.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Converters;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels;
using Nokia.Entertainment.Music.Client.ViewModels.Lyrics;
using WinRTXamlToolkit.Controls.Extensions;
using Nokia.Music.Features.Navigation;
using Nokia.Entertainment.Music.Client.Models.Radio;
using Nokia.Entertainment.Music.Client.Models.Notification;

namespace Nokia.Entertainment.Music.Client.Views
{
    #region Using Directives

    using Nokia.Entertainment.Music.Client.Views.Inbox;
    using System.Linq;

    #endregion

    internal sealed partial class MainPage : MainPageTypeDef
    {
        #region Fields

        /// <summary>
        /// Null until the first LoadDataForView, and CleanDataFromView dereferences it, so leaving
        /// the page before a load has run would throw NullReferenceException.
        /// </summary>
        private AppBarViewModel _appBarViewModel;
        /// <summary>
        /// Re-read on every load and cleared after PlayerSizeChanged's one-time scroll, so the
        /// intro scroll runs at most once per load.
        /// </summary>
        private bool _firstTimeUse;
        private LyricsViewModel _lyricsViewModel;

        #endregion

        #region Constructors

        public MainPage()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Non-Public Properties

        /// <summary>
        /// Resolved through Kernel_MainViewModel on every access rather than stored on the page.
        /// </summary>
        protected override MainViewModel ViewModel
        {
            get
            {
                return Nokia.Entertainment.Music.Client.DependencyInjection.Kernel_MainViewModel.Get();
            }
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Being async void, any exception here, the ArgumentNullException included, is raised on
        /// the synchronization context rather than thrown to the caller.
        /// </summary>
        protected override async void LoadDataForView(Nokia.Music.Features.Navigation.INavigationParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            this.DataContext = this.ViewModel;

            // The first commit never assigns these two fields nor hooks their handlers (the
            // wiring was in a part that is not there); joined here, once per page instance.
            if (this._appBarViewModel == null)
            {
                this._appBarViewModel = Kernel_AppBarViewModel.Get();
                this._appBarViewModel.PropertyChanged += this.AppBarViewModelPropertyChanged;
                this._lyricsViewModel = Kernel_LyricsViewModel.Get();
                this._lyricsViewModel.PropertyChanged += this.LyricsViewModelPropertyChanged;
                // The bottom app bar is bound to the app bar view model, not to the MainViewModel
                // set as the page's DataContext above.
                this.BottomAppBar.DataContext = this._appBarViewModel;
            }
            // Read each time the page loads, so PlayerSizeChanged's scroll is armed again whenever
            // first-time use still reports true.
            this._firstTimeUse = this.ViewModel.FirstTimeUse.IsFirstTimeUse;

            if (this.BottomAppBar != null)
            {
                // Brings the control in line with the view model once on load; later changes flow
                // through AppBarViewModelPropertyChanged.
                this.BottomAppBar.IsOpen = this._appBarViewModel.AppBarOpen;
            }

            // The launch transition runs only after the unread count refresh completes.
            await this.ViewModel.LoadData();

            string mode = parameters.TryGetMode();
            // A null or empty mode leaves the hub where it is.
            if (!string.IsNullOrEmpty(mode))
            {
                this.LaunchedTransition(mode);
            }
        }

        protected override void CleanDataFromView(NavigationMode navigationMode)
        {
            // Runs on every navigation away, whatever the navigationMode.
            _appBarViewModel.DeselectAllCommand.Execute(null);
        }

        private void HubOnLoaded(object sender, RoutedEventArgs e)
        {
            // Moves the background image in step with the hub: its X translation is bound to the
            // hub's inner ScrollViewer HorizontalOffset through MultiplicationConverter.
            ScrollViewer hubScrollViewer = this.MainHub.GetDescendantsOfType<ScrollViewer>().FirstOrDefault();

            Binding backgroundScrollBinding = new Binding
            {
                Path = new PropertyPath("HorizontalOffset"),
                Source = hubScrollViewer,
                Converter = new MultiplicationConverter()
            };

            // A fresh TranslateTransform replaces any existing render transform so the binding has
            // an X property to target.
            this.BackgroundImage.RenderTransform = new TranslateTransform();

            BindingOperations.SetBinding(this.BackgroundImage.RenderTransform, TranslateTransform.XProperty, backgroundScrollBinding);
        }

        /// <summary>
        /// Modes other than the three handled below, or a hub with no ScrollViewer yet, cause no
        /// scrolling.
        /// </summary>
        private void LaunchedTransition(string launchParameter)
        {
            ScrollViewer hubScrollViewer = this.MainHub.GetDescendantsOfType<ScrollViewer>().FirstOrDefault();

            if (hubScrollViewer != null)
            {
                switch (launchParameter)
                {
                    case ToastNotificationConstants.PlayerToastParameter:
                        {
                            this.MainHub.ScrollToSection(this.PlayerHubSection);
                        }

                        break;
                    case TransitionConstants.ScrollToOffline:
                    case ToastNotificationConstants.DownloadToastParameter:
                        {
                            // Offline and download launches scroll to the offset from
                            // CalculateDynamicColumnOffset with a quadratic ease.
                            hubScrollViewer.ScrollToHorizontalOffsetWithAnimation(this.CalculateDynamicColumnOffset(), 1d, new QuadraticEase());
                        }

                        break;
                    case TransitionConstants.ScrollToPlayer:
                        {
                            hubScrollViewer.ScrollToHorizontalOffsetWithAnimation(0.0d, 1d, new QuadraticEase());
                        }

                        break;
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs only while _firstTimeUse is set: it jumps the hub forward by the player and recent
        /// mixes section widths, then queues an animated scroll back to 0. With offset 0 and widths
        /// 600 and 400, the hub jumps to 1000 and slides back to 0. RunAsync is not awaited, so the
        /// jump happens now and the animation runs later on the dispatcher.
        /// </summary>
        private void PlayerSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            if (!this._firstTimeUse)
            {
                return;
            }

            var hubScrollViewer = this.MainHub.GetDescendantsOfType<ScrollViewer>().FirstOrDefault();

            var initialOffset = hubScrollViewer.HorizontalOffset;
            hubScrollViewer.ScrollToHorizontalOffset(initialOffset + this.PlayerHubSection.ActualWidth + this.RecentMixesHubSection.ActualWidth);

            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => hubScrollViewer.ScrollToHorizontalOffsetWithAnimation(0.0d, 1d, new QuadraticEase()));

            // Cleared so later size changes during this load do not repeat the intro.
            this._firstTimeUse = false;
        }

        private void AppBarViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only AppBarOpen changes are copied to the control; other property changes are
            // ignored.
            if (this.BottomAppBar != null && e.PropertyName == "AppBarOpen")
            {
                this.BottomAppBar.IsOpen = this._appBarViewModel.AppBarOpen;
            }
        }

        private void LyricsViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to true scrolls to the player; hiding lyrics leaves the hub where it
            // is.
            if (e.PropertyName == "ShowLyricsInterface" && this._lyricsViewModel.ShowLyricsInterface)
            {
                this.LaunchedTransition(TransitionConstants.ScrollToPlayer);
            }
        }

        /// <summary>
        /// The update panel is hidden while the hub app bar is open and shown again when it closes.
        /// </summary>
        private void HubAppBarOpened(object sender, object e)
        {
            this.stackPanelApplicationUpdate.Visibility = Visibility.Collapsed;
        }

        private void HubAppBarClosed(object sender, object e)
        {
            this.stackPanelApplicationUpdate.Visibility = Visibility.Visible;
        }

        private void OnLayoutAreaTapped(object sender, TappedRoutedEventArgs e)
        {
            // Tapping the layout area closes the bottom app bar if it is open.
            if (this.BottomAppBar != null && this.BottomAppBar.IsOpen)
            {
                this.BottomAppBar.IsOpen = false;
            }
        }

        /// <summary>
        /// Sums the widths of the sections before the offline section, then subtracts the offline
        /// section's own width. With sections of 600, 400 and 500 before it and an offline width of
        /// 500, the result is 1500 - 500 = 1000. If the offline section is not in Sections, IndexOf
        /// gives -1, the loop does not run and the result is minus its width.
        /// </summary>
        private double CalculateDynamicColumnOffset()
        {
            var offset = 0.0d;
            var indexOfOffline = this.MainHub.Sections.IndexOf(this.OfflineHubSection);

            for (var i = 0; i < indexOfOffline; i++)
            {
                offset += this.MainHub.Sections[i].ActualWidth;
            }

            offset -= this.OfflineHubSection.ActualWidth;

            return offset;
        }

        private void OnCurrentWindowSizeChanged(object sender, WindowSizeChangedEventArgs args)
        {
            var screenWidth = args.Size.Width;

            // The search control shows only when the window is at least 900 wide.
            this.SearchControl.Visibility = screenWidth >= 900d
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        private void BottomAppBarOpened(object sender, object e)
        {
            // Opening and closing the bottom app bar writes back to the view model, the other half
            // of the two-way sync.
            this._appBarViewModel.AppBarOpen = true;
        }

        private void BottomAppBarClosed(object sender, object e)
        {
            this._appBarViewModel.AppBarOpen = false;
        }
        
        #endregion

        private void MainHub_OnSectionsInViewChanged(object sender, SectionsInViewChangedEventArgs e)
        {
            // Calls that only remove sections are skipped, so the toast block flag keeps its last
            // value until some section is added.
            if (e.AddedSections.Count > 0)
            {
                this.ViewModel.EvaluatePlayerSectionVisible(e.AddedSections);
            }
        }

    }
}
