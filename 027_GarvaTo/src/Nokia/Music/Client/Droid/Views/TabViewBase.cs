/*
 * Base tab fragment that inflates a layout id given by the subclass and calls OnCreateBindings
 * once the view exists. It passes resume and pause to the view model, resuming with
 * ResumeHookAsync(true). It also reports menu activity to the navigation analytics collector:
 * creating a context menu registers a sub-page, handling an item registers the matching control,
 * and closing the options menu with no item chosen registers an end point. The _itemSelected flag
 * links these steps.
 */
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.ViewModels;

namespace Nokia.Music.Client.Droid.Views
{
    public abstract class TabViewBase : MvxFragment
    {
        private readonly int _resourceId;
        /// <summary>
        /// Reset when a context menu is created and set when OnContextItem runs;
        /// OnOptionsMenuClosed reads it.
        /// </summary>
        private bool _itemSelected;
        protected TabViewBase(int resourceId)
        {
            _resourceId = resourceId;
        }


        protected BaseViewModel BaseViewModel {
            get
            {
                return (BaseViewModel)ViewModel;
            }
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated with a null parent rather than the container passed in.
            return this.BindingInflate(_resourceId, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            OnCreateBindings();
        }

        /// <summary>
        /// Subclass hook called right after the base OnViewCreated, when the view hierarchy exists.
        /// </summary>
        protected virtual void OnCreateBindings()
        {
        }


        public override async void OnResume()
        {
            base.OnResume();
            if (this.BaseViewModel != null)
            {
                await this.BaseViewModel.ResumeHookAsync(true);
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            if (this.BaseViewModel != null)
            {
                this.BaseViewModel.PauseHook();
            }
        }


        // Tab content menu ===============================================
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            // Reset item selected flag
            _itemSelected = false;
            // Register contect menu SubPageName
            if (ContextMenuSubPageName != NavigationSubPage.None)
            {
                // Registration is skipped only for None; the default Tabs_NotApplicable is
                // registered unless a subclass overrides it.
                this.BaseViewModel.NavigationAnalyticsCollector.RegisterSubPage(ContextMenuSubPageName);
            }

            base.OnCreateContextMenu(menu, v, menuInfo);
        }


        /// <summary>
        /// Android offers a context item to each added fragment until one returns true. The
        /// visibility checks therefore stop hidden tabs, or tabs whose parent is hidden, from
        /// claiming it.
        /// </summary>
        public override bool OnContextItemSelected(IMenuItem item)
        {
            // If we have parent fragment - let him decide if we are visible at the moment
            if (this.ParentFragment == null || this.ParentFragment.UserVisibleHint)
            {

                if (UserVisibleHint && OnContextItem(item))
                {
                    return true;
                }
            }

            return base.OnContextItemSelected(item);
        }


        protected virtual bool OnContextItem(IMenuItem item)
        {
            _itemSelected = true;

            // Register Context menu item selection
            NavigationControl control;
            // The menu item's resource entry name is parsed case-insensitively as a
            // NavigationControl; a name that matches no member, or maps to None, registers
            // nothing.
            var entryName = this.Resources.GetResourceEntryName(item.ItemId);  // entries has to be named same as custom menu id values
            if (System.Enum.TryParse(entryName, true, out control) && control != NavigationControl.None)
            {
                this.BaseViewModel.NavigationAnalyticsCollector.RegisterControl(control);
            }

            // The base version only records analytics and returns false. A subclass that handles
            // the item must return true itself.
            return false;
        }


        public override void OnOptionsMenuClosed(IMenu menu)
        {
            // If item wasn't selected for certain menu - then we close it by clicking outside.
            if(!_itemSelected)
            {
                // Runs only when no item was handled since the last context menu was created,
                // meaning the menu was dismissed.
                this.BaseViewModel.NavigationAnalyticsCollector.RegisterEndPoint();
            }
            base.OnOptionsMenuClosed(menu);
        }

        /// <summary>
        /// Gets subpage name of the view, which inflates the context menu.
        /// </summary>
        public virtual NavigationSubPage ContextMenuSubPageName { get { return NavigationSubPage.Tabs_NotApplicable; } }
    }
}
