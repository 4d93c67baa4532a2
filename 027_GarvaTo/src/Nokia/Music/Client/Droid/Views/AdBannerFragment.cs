/*
 * Fragment that shows an ad banner, building its own AdBannerViewModel through the MvvmCross
 * container before it inflates the banner layout with bindings.
 */
using Android.OS;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Nokia.Music.ViewModels.Advertising;

namespace Nokia.Music.Client.Droid.Views
{
    public class AdBannerFragment : FragmentBase
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The view model is set before inflating so the layout's bindings attach to it.
            ViewModel = Mvx.IocConstruct<AdBannerViewModel>();
            return this.BindingInflate(Resource.Layout.fragment_adbanner, container, false);
        }
    }
}
