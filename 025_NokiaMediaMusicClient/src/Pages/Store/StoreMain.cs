/*
 * Backs the store home page, whose pivot lists are bound lazily instead of all at construction.
 * Featured collections are fetched once the forward navigation animation finishes. The other lists
 * are bound after the PivotBindingDelay storyboard completes following a pivot change. Each of
 * those lists is bound only while its ItemsSource is null. OnRemoveDataContexts nulls those
 * sources, so they are bound again when their item is next shown. Returning with back asks the
 * view model to restore tombstoned state.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.UIControls;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.Shell;
namespace Nokia.Media.MusicClient.Pages.Store
{
    [CoverageExcludeAttribute]
    public class StoreMainCore : MusicPageBase<StoreMainViewModel>
    {
        protected override StoreMainViewModel GetViewModel()
        {
            return ViewModelLocator.StoreMainViewModel;
        }
    }

    [CoverageExcludeAttribute]
    public partial class StoreMain : StoreMainCore
    {
        
        private InvokableApplicationBarButton _searchButton;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public StoreMain()
        {
            InitializeComponent();     
            StorePivot.SelectionChanged += StorePivotSelectionChanged;
        }
        /// <summary>
        /// Nulling these sources reopens the null checks in SetPanelContext, so each list is
        /// rebound on its next selection. The featured list is not cleared here.
        /// </summary>
        protected override void OnRemoveDataContexts()
        {
            SongsListBox.ItemsSource = null;
            AlbumsListBox.ItemsSource = null;
            GenresListBox.ItemsSource = null;    
        }
        
        /// <summary>
        /// Hookup FeaturedCollection datasource
        /// </summary>
        protected override void AnimationsComplete(UIControls.Transitions.AnimationType animationType)
        {
            base.AnimationsComplete(animationType);
            // Only a forward arrival triggers the featured fetch; back and other arrivals leave
            // the list as it is.
            if (animationType == UIControls.Transitions.AnimationType.NavigateForwardIn)
            {
                /* deferring the execution, so it doesn't conflict with the animation*/
                Task.Run(async () =>
                {
                    // The await runs inside Task.Run, off the UI thread. ItemsSource is a UI
                    // element property, so the result is applied through Dispatcher.BeginInvoke.
                    var response = await ViewModel.GetFeaturedCollectionsAsync();
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        FeaturedCollectionListBox.ItemsSource = response;
                    });
                });
            }      
        }


        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            if (e.NavigationMode == NavigationMode.Back)
            {
                // The returned task is not awaited, so navigation finishes while the resume is
                // still running.
                ViewModel.ResumeFromTombstoneAsync();
            }
        }

        /// <summary>
        /// Handles the selection changed of the Store Pivot
        /// </summary>
        private void StorePivotSelectionChanged(object sender, SelectionChangedEventArgs e)
        {        
            // Binding is not done here; it waits for the storyboard's Completed event, which
            // reaches SetPanelContext through PivotBindingDelay_Completed.
            PivotBindingDelay.Begin();
        }

        /// <summary>
        /// Apply the Binding of each Pivot
        /// </summary>
        private void PivotBindingDelay_Completed(object sender, EventArgs e)
        {
            SetPanelContext();
        }

        /// <summary>
        /// Hookup TopSongs TopAlbums or Genre datasources
        /// </summary>
        private void SetPanelContext()
        {
            // The guard stops a delayed completion from touching a view model that is not there.
            if (ViewModel == null)
            {
                return;
            }

            // Index 0 is not handled, because the featured list is filled by AnimationsComplete.
            // Indexes 1, 2 and 3 bind songs, albums and genres, for example selecting index 2
            // twice binds albums only the first time.
            switch(StorePivot.SelectedIndex)
            {
                case 1:
                    if (SongsListBox.ItemsSource == null)
                    {
                        SongsListBox.ItemsSource = ViewModel.TopSongs;
                    }
                    break;
                case 2:
                    if (AlbumsListBox.ItemsSource == null)
                    {
                        AlbumsListBox.ItemsSource = ViewModel.TopAlbums;
                    }
                    break;
                case 3:
                    if (GenresListBox.ItemsSource == null)
                    {
                        GenresListBox.ItemsSource = ViewModel.Genres;
                    }
                    break;
            }
        }
    }
}
