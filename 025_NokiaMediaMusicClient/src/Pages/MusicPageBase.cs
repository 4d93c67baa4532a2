using System.ComponentModel;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Media.MusicClient.ViewModels;

namespace Nokia.Media.MusicClient.Pages
{
    /// <summary>
    /// Base of the app's pages: binds the page to its view model (GetViewModel) and passes the
    /// navigation and animation events on to it.
    /// </summary>
    /// <typeparam name="T">The page's view model.</typeparam>
    public abstract class MusicPageBase<T> : AnimatedBasePage
        where T : MusicViewModelBase
    {
        private T _viewModel;

        /// <summary>
        /// Gets the page's view model, taken from GetViewModel on first use.
        /// </summary>
        public T ViewModel
        {
            get { return _viewModel ?? (_viewModel = GetViewModel()); }
        }

        /// <summary>
        /// Gets the part of the app this page needs loaded; a page shown first (after the app was
        /// reactivated there, or by a deep link) loads it before its view model is used.
        /// </summary>
        protected virtual KernelLoaderFeatureSet KernelLoaderFeatureSet
        {
            get { return KernelLoaderFeatureSet.Full; }
        }

        /// <summary>
        /// The view model this page shows.
        /// </summary>
        protected abstract T GetViewModel();

        /// <summary>
        /// How the page was last navigated to (new, back, ...), for the view model's set-up.
        /// </summary>
        protected NavigationMode NavigationMode { get; private set; }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            NavigationMode = e.NavigationMode;
            if (!KernelLoader.HasLoaded)
            {
                KernelLoader.InitialiseComponents(KernelLoaderFeatureSet, true);
            }

            if (DataContext == null)
            {
                DataContext = ViewModel;
            }

            base.OnNavigatedTo(e);
            DoNavigateToViewModel();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            DoNavigateFromViewModel();

            // A page left by Back is gone from the journal for good: its lists are let go.
            if (e.NavigationMode == NavigationMode.Back)
            {
                OnRemoveDataContexts();
            }
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            base.OnBackKeyPress(e);
            if (!e.Cancel && ViewModel != null)
            {
                ViewModel.OnBackNavigation(e);
            }
        }

        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);
            if (ViewModel != null)
            {
                ViewModel.AnimationsCompleted();
            }
        }

        /// <summary>
        /// Tells the view model the page is shown; pages hand it their query values first.
        /// </summary>
        protected virtual void DoNavigateToViewModel()
        {
            if (ViewModel != null)
            {
                ViewModel.NavigatedTo();
            }
        }

        /// <summary>
        /// Tells the view model the page is no longer shown.
        /// </summary>
        protected virtual void DoNavigateFromViewModel()
        {
            if (ViewModel != null)
            {
                ViewModel.NavigatedFrom();
            }
        }

        /// <summary>
        /// Lets go of list sources when the page leaves the journal.
        /// </summary>
        protected virtual void OnRemoveDataContexts()
        {
        }
    }
}
