/*
 * Fragment that lists genre mixes in a recycler list. After the base class inflates the layout,
 * the view model is initialised for genres. The list then gets its item and footer templates and a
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
    public class GenresView : FragmentBase
    {
        private MvxRecyclerView _genresList;

        public GenresView() : base(Resource.Layout.radioGenres) { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            (ViewModel as GenresViewModel).Init(GroupType.Genre, 8);
            _genresList = view.FindViewById<MvxRecyclerView>(Resource.Id.genreList);
            _genresList.ItemTemplateId = Resource.Layout.radioMixItems;
            _genresList.FooterItemTemplateId = Resource.Layout.radioMixFooter;
            _genresList.Adapter = new MvxRecyclerAdapter(BindingContext);

            var bindingSet = this.CreateBindingSet<GenresView, GenresViewModel>();
            // The binding set is built and applied for each created view, and from then on the
            // footer follows ShownMiniPlayer.
            bindingSet.Bind(_genresList).For(x => x.ShowFooter).To(v => v.ShownMiniPlayer);
            bindingSet.Apply();

            return view;
        }
    }
}
