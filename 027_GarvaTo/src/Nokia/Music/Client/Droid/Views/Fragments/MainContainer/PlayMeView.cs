using Android.OS;
using Android.Runtime;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Nokia.Music.ViewModels;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Client.Droid.Analytics;
using FullResource = global::Nokia.Music.Client.Droid.Resource;

namespace Nokia.Music.Client.Droid.Views.Fragments.MainContainer
{
    /// <summary>
    /// Page whose ignore and play/pause controls are registered for navigation analytics when the
    /// view is created.
    /// </summary>
    public class PlayMeView : TabViewBase
    {
        public PlayMeView()
            : base(FullResource.Layout.playme_view)
        {
        }

        private PlayMeViewModel PlayMeViewModel
        {
            get
            {
                return ViewModel as PlayMeViewModel;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var frameLayout = base.OnCreateView(inflater, container, savedInstanceState);
            
            var ignoreSongButton = frameLayout.FindViewById(Resource.Id.ignore_song_button);
            // Registers the ignore-song button with its analytics control id; the view must exist
            // in playme_view or this call fails.
            ignoreSongButton.RegisterNavigationControl(NavigationControl.PlayMeIgnoreSong, true);
        
            var playPauseElement = frameLayout.FindViewById(Resource.Id.image_overlay);
            playPauseElement.RegisterNavigationControl(NavigationControl.PlayMePlayPause, true);
            return frameLayout;
        }
    }
}
