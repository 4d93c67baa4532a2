/*
 * Code-behind for an artist hub page with a slideshow, top songs, top albums and a gigs section.
 * LoadDataForView sets the lazily fetched view model as DataContext, copies the shared AppBarOpen
 * flag into the bottom app bar, then awaits LoadData with the id and name from the navigation
 * parameters. When the hub loads, the slideshow's horizontal translation is bound to the hub's
 * scroll offset through a MultiplicationConverter, so the slideshow shifts as the hub scrolls.
 * Item clicks go to view model commands, app bar open and close events are mirrored into a shared
 * flag, and back navigation clears the view model.
 */
namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Data;
    using Windows.UI.Xaml.Input;
    using Windows.UI.Xaml.Media;
    using WinRTXamlToolkit.Controls.Extensions;
    using Nokia.Entertainment.Music.Client.Converters;
    using Nokia.Entertainment.Music.Client.DependencyInjection;
    using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;
    using Nokia.Music.Features.Navigation;

    internal sealed partial class ArtistDetails
    {
        #region Fields

        private MoreFromArtistViewModel _viewModel;

        #endregion Fields

        #region Public

        protected override MoreFromArtistViewModel ViewModel
        {
            // Fetched on first access and cached, so LoadDataForView, the click handlers and
            // CleanDataFromView all use the same instance.
            get { return _viewModel ?? (_viewModel = Kernel_MoreFromArtistViewModel.Get()); }
        }
        #endregion Public

        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the ArtistDetails class.
        /// </summary>
        public ArtistDetails()
        {
            this.InitializeComponent();
        }

        #endregion Constructors and Destructor

        #region Implementation
        private void ArtistHubOnLoaded(object sender, Windows.UI.Xaml.RoutedEventArgs args)
        {
            // The first ScrollViewer in the hub's visual tree is the one whose HorizontalOffset
            // drives the slideshow.
            var scrollViewer = ArtistHub.GetDescendantsOfType<ScrollViewer>().FirstOrDefault();

            // Create the multiplication binding, because you cannot directly bind to a RenderTransform
            var binding = new Binding()
                          {
                              Path = new PropertyPath("HorizontalOffset"),
                              Source = scrollViewer,
                              Converter = new MultiplicationConverter()
                          };

            // A new TranslateTransform is assigned so that its X can be bound, and X then follows
            // the converted HorizontalOffset.
            Slideshow.RenderTransform = new TranslateTransform();

            // Bind the X property of the translator to the multiplied binding
            BindingOperations.SetBinding(
                                        Slideshow.RenderTransform,
                                        TranslateTransform.XProperty,
                                        binding);
        }

        private void TopSongSelected(object sender, ItemClickEventArgs e)
        {
            // The clicked item itself is the command parameter, so the view model receives the
            // song object rather than an index.
            this.ViewModel.TopSongSelectedCommand.Execute(e.ClickedItem);
        }

        private void TopAlbumSelected(object sender, ItemClickEventArgs e)
        {
            this.ViewModel.TopAlbumSelectedCommand.Execute(e.ClickedItem);
        }

        /// <summary>
        /// These static handlers only write the shared flag; AppBarViewModelPropertyChanged and
        /// LoadDataForView read it back into BottomAppBar.
        /// </summary>
        private static void OnAppBarOpened(object sender, object o) 
        {
            Kernel_AppBarViewModel.Get().AppBarOpen = true;
        }

        private static void OnAppBarClosed(object sender, object o) 
        {
            Kernel_AppBarViewModel.Get().AppBarOpen = false;
        }

        private void AppBarViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names and pages without a bottom app bar are ignored.
            if (this.BottomAppBar != null && e.PropertyName == "AppBarOpen")
            {
                BottomAppBar.IsOpen = Kernel_AppBarViewModel.Get().AppBarOpen;
            }
        }

        protected override void CleanDataFromView(Windows.UI.Xaml.Navigation.NavigationMode navigationMode)
        {
            base.CleanDataFromView(navigationMode);
            // Only back navigation clears the view model, so its data is kept for any other
            // navigation mode.
            if (navigationMode == Windows.UI.Xaml.Navigation.NavigationMode.Back)
            {
                ViewModel.Clear();
            }
        }
        private void OnLayoutRootUnloaded(object sender, Windows.UI.Xaml.RoutedEventArgs routedEventArgs)
        {
            // The handler detaches itself first, so it runs at most once for each time it is
            // attached.
            LayoutRoot.Unloaded -= this.OnLayoutRootUnloaded;
            this.Slideshow.Opacity = 0;

            //can't just listen to visibility goes from visible to NOT visible, because its the desired behavior
            this.Slideshow.Visibility = Visibility.Collapsed;
        }

        protected override async void LoadDataForView(INavigationParameters parameters)
        {
            // DataContext and app bar state are set before the await, so bindings are in place
            // while the data loads.
            this.DataContext = this.ViewModel;

            if (this.BottomAppBar != null)
            {
                BottomAppBar.IsOpen = Kernel_AppBarViewModel.Get().AppBarOpen;
            }
            await this.ViewModel.LoadData(parameters.TryGetId(), parameters.TryGetName());
            string mode = parameters.TryGetMode();
            // The comparison ignores case under the current culture, so "scrolltogigs" also
            // matches, and a null or empty mode skips scrolling.
            if (!string.IsNullOrEmpty(mode) && string.Compare(mode, "ScrollToGigs", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // Scrolling waits for SizeChanged, so the gigs section has a laid-out size before
                // the hub scrolls to it.
                this.GigsHubSection.SizeChanged += this.ScrollToGigsPanel;
            }
        }

        void ScrollToGigsPanel(object sender, SizeChangedEventArgs args) 
        {
            this.ArtistHub.ScrollToSection(this.GigsHubSection);
        }

        private void OnSlideshowLoaded(object sender, Windows.UI.Xaml.RoutedEventArgs routedEventArgs)
        {
            this.DisplayImageControl.Begin();
        }

        private void OnLayoutAreaTapped(object sender, TappedRoutedEventArgs e)
        {
            // An open bottom app bar is closed; nothing happens when it is absent or already
            // closed.
            if (this.BottomAppBar != null && this.BottomAppBar.IsOpen)
            {
                this.BottomAppBar.IsOpen = false;
            }
        }

        #endregion Implementation
    }
}
