/*
 * Shows one tab's mix groups as a three-column grid, in which each group with at least one mix
 * becomes a full-width header row followed by one square cell per mix. While resumed it listens to
 * its MixesViewModel; when MixGroups changes, or when no adapter is set yet, it flattens the
 * groups into a list and installs a new span lookup and MixCollectionAdapter built on that same
 * list. Clicks from the grid come back to OnClick, which reads the wrapped model from the view's
 * Tag and either drills into the group or opens the mix's info through view-model commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Errors;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels.Radio;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.Analytics;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Droid.Listeners;
using GarvaTo.Droid.UIControls;
using FullResource = global::GarvaTo.Droid.Resource;
using FeaturesExtensions = GarvaTo.Features.Extensions.EnumerableExtensions;

namespace GarvaTo.Droid.Views.Fragments.Mixes
{
    public class MixesGroupView : TabViewBase, View.IOnClickListener
    {
        /// <summary>
        /// Shared by the layout manager, span lookup and adapter so that columns, spans and cell
        /// width agree.
        /// </summary>
        private const int ItemsPerRow = 3;

        private GridLayoutManager _layoutManager;
        private RecyclerView _recyclerView;
        private ScrollListener _scrollListener;
        /// <summary>
        /// Set by a mix click and read, then cleared, by PerformActionWithSelectedMixAsync.
        /// </summary>
        private Nokia.Music.Types.Mix _selectedMix;

        public MixesGroupView()
            : base(FullResource.Layout.mixes_group_view)
        {
        }
        
        protected MixesViewModel MixesViewModel
        {
            get
            {
                return (MixesViewModel)DataContext;
            }
        }
 
        public void OnClick(View v)
        {
            // Any view other than see-all is treated as a mix image whose Tag holds a wrapped Mix.
            if (v.Id == FullResource.Id.see_all)
            {
                _recyclerView.RegisterNavigationControl(NavigationControl.RadioSeeAllMixes, false);
                var mixGroup = ((JavaObjectWrapper<Nokia.Music.Types.MixGroup>)v.Tag).FromJavaObjectWrapper();
                MixesViewModel.RadioGroupDrilldownCommand.Execute(mixGroup);
            }
            else
            {
                var mix = ((JavaObjectWrapper<Nokia.Music.Types.Mix>)v.Tag).FromJavaObjectWrapper();
                _selectedMix = mix;
                MixesViewModel.SetNavigationPageName(NavigationPage.RadioMix);
                MixesViewModel.NavigationAnalyticsCollector.RegisterSubpageNavigation(NavigationPage.RadioMix, NavigationSubPage.Mixes);

                MixesViewModel.ShowMixInfoCommand.Execute(_selectedMix);
            }
        }

        /// <summary>
        /// Reads and clears the selection first, so a second call does nothing until another mix is
        /// clicked. The mix passed on is rebuilt from its JToken, and the callback runs on the
        /// thread pool without the caller waiting for it.
        /// </summary>
        private void PerformActionWithSelectedMixAsync(Func<Nokia.Music.Types.Mix, System.Threading.Tasks.Task> func)
        {
            var mix = _selectedMix;
            var selectedMix = mix != null ? Nokia.Music.Types.Mix.FromJTokenPrivate(mix.ToJToken(false), null) : null;
            _selectedMix = null;
            if (selectedMix != null)
            {
                System.Threading.Tasks.Task.Run(
                    async () =>
                    {
                        await func(selectedMix).ConfigureAwait(false);
                    });
            }
        }
        
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            Activity.MenuInflater.Inflate(FullResource.Menu.mixes_menu, menu);
            base.OnCreateContextMenu(menu, v, menuInfo);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View root = base.OnCreateView(inflater, container, savedInstanceState);

            _recyclerView = root.FindViewById<RecyclerView>(FullResource.Id.mixes_recycler_view);
            _recyclerView.HasFixedSize = true;

            _layoutManager = new GridLayoutManager(Activity, ItemsPerRow);
            _recyclerView.SetLayoutManager(_layoutManager);
            _recyclerView.AddItemDecoration(new InsetDecoration(Activity));
            // ParentFragment may not implement IQuickReturn, in which case the listener receives
            // null.
            _scrollListener = new ScrollListener(this, ParentFragment as IQuickReturn);
            // ReSharper disable once PossibleNullReferenceException
            _recyclerView.AddOnScrollListener(_scrollListener);

            return root;
        }

        public override void OnResume()
        {
            // Paired with the unsubscribe in OnPause so that only a resumed view reacts to model
            // changes.
            MixesViewModel.PropertyChanged += MixesViewModelPropertyChanged;

            // With no groups, the old grid and scroll state are dropped. The adapter is now null,
            // so the next property change rebuilds the grid.
            if (!FeaturesExtensions.AnySafe(MixesViewModel.MixGroups))
            {
                _scrollListener.Reset();
                _recyclerView.SetAdapter(null);
            }

            base.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            MixesViewModel.PropertyChanged -= MixesViewModelPropertyChanged;
        }

        private IList<RecyclerViewItemBase> GetItems()
        {
            var items = new List<RecyclerViewItemBase>();

            // Example: groups A with 2 mixes, B with none and C with 1 give [A, a1, a2, C, c1]; B
            // is dropped so that no header appears without cells.
            foreach (var mixGroup in MixesViewModel.MixGroups)
            {
                if (mixGroup.Mixes != null && mixGroup.Mixes.Count > 0)
                {
                    items.Add(new RecyclerViewItem<Nokia.Music.Types.MixGroup> { Item = mixGroup });
                    items.AddRange(mixGroup.Mixes.Select(mix => new RecyclerViewItem<Nokia.Music.Types.Mix>() { Item = mix }));
                }
            }

            return items;
        }

        private void MixesViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Rebuilds when MixGroups itself changes, or on any property change while no adapter
            // is set; a null MixGroups is ignored.
            if (MixesViewModel.MixGroups != null && ("MixGroups".Equals(e.PropertyName) || _recyclerView.GetAdapter() == null))
            {
                var items = GetItems();

                // An empty list leaves the current adapter in place.
                if (items.Count > 0)
                {
                    // The span lookup is replaced before the adapter so that both read the same
                    // new list.
                    _layoutManager.SetSpanSizeLookup(new CustomSpanGridLayout(items, ItemsPerRow));
                    _recyclerView.SetAdapter(new MixCollectionAdapter(Activity, ItemsPerRow, items, this));
                }
            }
        }
    }
}
