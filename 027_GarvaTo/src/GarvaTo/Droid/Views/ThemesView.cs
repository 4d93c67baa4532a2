/*
 * Fragment that lists theme mixes in a recycler list. After the base class inflates the layout,
 * the view model is initialised for themes. The list then gets its item and footer templates and a
 * binding adapter, and its footer visibility is bound to the view model's ShownMiniPlayer.
 */
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.ViewModels.Radio;
using Nokia.Music.Private.Types.Views;

namespace GarvaTo.Droid.Views
{
    public class ThemesView : FragmentBase
    {
        private MvxRecyclerView _themesList;

        public ThemesView() : base(Resource.Layout.radioThemes) { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            (ViewModel as ThemesViewModel).Init(GroupType.Theme, 8);
            _themesList = view.FindViewById<MvxRecyclerView>(Resource.Id.themeList);
            _themesList.ItemTemplateId = Resource.Layout.radioMixItems;
            _themesList.FooterItemTemplateId = Resource.Layout.radioMixFooter;
            _themesList.Adapter = new MvxRecyclerAdapter(BindingContext);
            
            var bindingSet = this.CreateBindingSet<ThemesView, ThemesViewModel>();
            // The footer is shown or hidden as ShownMiniPlayer changes, starting when Apply runs
            // for this view.
            bindingSet.Bind(_themesList).For(x => x.ShowFooter).To(v => v.ShownMiniPlayer);
            bindingSet.Apply();

            return view;
        }
    }
}
