using Android.OS;
using Android.Views;
using Android.Widget;
using Fragment = Android.Support.V4.App.Fragment;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Placeholder shown in the main container while the next page is being opened: a spinner in
    /// the middle of the container.
    /// </summary>
    public class LoadingFragment : Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var layout = new FrameLayout(inflater.Context) { Id = Resource.Id.LoadingIndicator };
            var spinner = new ProgressBar(inflater.Context) { Indeterminate = true };
            layout.AddView(spinner, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, GravityFlags.Center));
            return layout;
        }
    }
}
