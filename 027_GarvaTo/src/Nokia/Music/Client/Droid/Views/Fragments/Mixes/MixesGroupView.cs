/*
 * Shows mix groups in a three-column grid, with each group's header item followed by its mixes. On
 * resume the fragment subscribes to the view model's PropertyChanged. When MixGroups changes, or
 * when no adapter is set, it flattens the groups into one list. It then installs a span lookup and
 * a new adapter, and passes itself as the click listener. Clicks open a group drilldown or a mix's
 * info page. OnCreateView must run before OnResume, because the handler uses the recycler and the
 * layout manager that it creates.
 */
namespace Nokia.Music.Client.Droid.Views.Fragments.Mixes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Client.Droid.Adapters;
    using ClientSpecific;
    using Listeners;
    using UIControls;
    using Nokia.Music;
    using Nokia.Music.Droid.Backgroundaudio.Extensions;
    using Nokia.Music.Droid.Backgroundaudio.ClientSpecific;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.UserHistory;
    using Nokia.Music.Features.UserHistory.Schema;
    using Nokia.Music.Types;
    using Nokia.Music.ViewModels.Radio;
    using Analytics;
    
    public class MixesGroupView : TabViewBase, View.IOnClickListener
    {
        /// <summary>
        /// One column count shared by the GridLayoutManager, the span lookup and the adapter, so
        /// the three stay in step.
        /// </summary>
        private const int ItemsPerRow = 3;
        
        private GridLayoutManager _layoutManager;
        
        private RecyclerView _recyclerView;
        
        private ScrollListener _scrollListener;
        
        /// <summary>
        /// Set by a mix click and read once by PerformActionWithSelectedMixAsync, which clears it.
        /// </summary>
        private Mix _selectedMix;
        
        public MixesGroupView(): 
                base(Resource.Layout.Mixes)
        {
        }
        
        protected MixesViewModel MixesViewModel
        {
            get
            {
                return ((MixesViewModel)(this.DataContext));
            }
        }
        
        public void OnClick(View v)
        {
            // Group art placeholders carry a wrapped MixGroup in their Tag. Any other clicked view
            // is cast as carrying a wrapped Mix.
            if ((v.Id == Resource.Id.MixArtPlaceholder))
            {
                // Registered before the drilldown command runs, so the navigation source is
                // recorded first.
                _recyclerView.RegisterNavigationControl(NavigationControl.GarvaToMixGroup);
                
                var mixGroup = ((JavaObjectWrapper<MixGroup>)v.Tag).FromJavaObjectWrapper();
                this.MixesViewModel.RadioGroupDrilldownCommand.Execute(mixGroup);
            }
            else
            {
                var mix = ((JavaObjectWrapper<Mix>)v.Tag).FromJavaObjectWrapper();
                _selectedMix = mix;
                // The page name and subpage are set before ShowMixInfoCommand runs, so the
                // navigation is recorded under the mix listening details.
                MixesViewModel.SetNavigationPageName(NavigationPage.Mix);
                MixesViewModel.NavigationAnalyticsCollector.RegisterSubpageNavigation(NavigationPage.Mix, NavigationSubPage.ListeningDetails);
                MixesViewModel.ShowMixInfoCommand.Execute(_selectedMix);
            }
        }
        
        /// <summary>
        /// Does nothing when no mix is selected. Otherwise it hands a copy of the mix to func on a
        /// thread-pool task and returns without waiting for it.
        /// </summary>
        private void PerformActionWithSelectedMixAsync(Func<Mix, Task> func)
        {
            
            if (this._selectedMix != null)
            {
                // The round trip through JToken gives func a separate Mix instance, detached from
                // the cleared field.
                var mix = Mix.FromJTokenPrivate(_selectedMix.ToJToken(false), null);
                _selectedMix = null;
                
                Task.Run(async () =>
                    {
                        await func(mix).ConfigureAwait(false);
                    });
            }
        }
        
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            this.Activity.MenuInflater.Inflate(Resource.Menu.mix_context_menu, menu);
            base.OnCreateContextMenu(menu, v, menuInfo);
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            this._recyclerView = view.FindViewById<RecyclerView>(Resource.Id.FragmentMixesRecycler);
            this._recyclerView.HasFixedSize = true;
            
            _layoutManager = new GridLayoutManager(this.Activity, ItemsPerRow);
            _recyclerView.SetLayoutManager(_layoutManager);
            _recyclerView.AddItemDecoration(new InsetDecoration(this.Activity));
            
            // The parent fragment is passed only if it implements IQuickReturn; otherwise the
            // listener gets null.
            this._scrollListener = new ScrollListener(this, this.ParentFragment as IQuickReturn);
            _recyclerView.SetOnScrollListener(this._scrollListener);
            
            return view;
        }

        public override void OnResume()
        {
            this.MixesViewModel.PropertyChanged += this.MixesViewModelPropertyChanged;

            // prevent the data flashing if it's already there.
            if (!this.MixesViewModel.MixGroups.AnySafe())
            {
                // The adapter and scroll state are cleared only when there are no groups yet. This
                // makes the next property change rebuild the list, because the adapter is then
                // null.
                this._scrollListener.Reset();
                
                this._recyclerView.SetAdapter(null);                
            }

            base.OnResume();
        }
        
        public override void OnPause()
        {
            base.OnPause();

            // Unsubscribing here pairs with the subscription in OnResume, so repeated resumes
            // don't stack handlers.
            this.MixesViewModel.PropertyChanged -= this.MixesViewModelPropertyChanged;
        }

        /// <summary>
        /// Skips groups with null or empty Mixes. For example, groups A with two mixes, B with none
        /// and C with one give the list [A, a1, a2, C, c1].
        /// </summary>
        private IList<RecyclerViewItemBase> GetItems()
        {
            var itemList = new List<RecyclerViewItemBase>();

            foreach (var mixGroup in this.MixesViewModel.MixGroups)
            {
                if (mixGroup.Mixes != null && mixGroup.Mixes.Count > 0)
                {
                    itemList.Add(new RecyclerViewItem<MixGroup>() { Item = mixGroup });
                    itemList.AddRange(mixGroup.Mixes.Select(mix => new RecyclerViewItem<Mix>() { Item = mix }));
                }
            }
            
            return itemList;
        }
        
        private void MixesViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Rebuilds on a MixGroups change, or on any property change while no adapter is set.
            if (this.MixesViewModel.MixGroups != null && (("MixGroups".Equals(e.PropertyName) || (this._recyclerView.GetAdapter() == null))))
            {
                IList<RecyclerViewItemBase> itemList = this.GetItems();
                
                // An empty list leaves the current adapter in place.
                if (itemList.Count > 0)
                {
                    // The span lookup is built from the same list as the adapter, so the item
                    // positions match.
                    this._layoutManager.SetSpanSizeLookup(new UIControls.CustomSpanGridLayout(itemList, ItemsPerRow));
                    _recyclerView.SetAdapter(new MixCollectionAdapter(this.Activity, ItemsPerRow, itemList, this));
                }
            }
        }
    }
}
