/*
 * Acts as a base for tab fragments that report navigation through the view model's analytics
 * collector. Opening a context menu clears a selection flag and records the context menu sub page.
 * A handled item sets the flag and, if its resource name parses as a NavigationControl, records
 * that control. Closing the options menu with the flag still clear records an end point instead.
 */
using Android.Views;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.Droid.Views
{
    public abstract class TabViewBase : FragmentBase
    {
        /// <summary>
        /// Reset when a context menu opens and set by OnContextItem. It decides whether
        /// OnOptionsMenuClosed records an end point.
        /// </summary>
        private bool _itemSelected;

        protected TabViewBase(int resourceId)
            : base(resourceId)
        {
        }

        public virtual void RegisterTabNavigationEvent()
        {
            if(BaseViewModel != null)
            {
                BaseViewModel.OnNavigationPageChanged(BaseViewModel.NavigationPageName);
            }
        }

        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            _itemSelected = false;
            if (ContextMenuSubPageName != NavigationSubPage.Unknown)
            {
                BaseViewModel.NavigationAnalyticsCollector.RegisterSubPage(ContextMenuSubPageName);
            }

            base.OnCreateContextMenu(menu, v, menuInfo);
        }

        public override bool OnContextItemSelected(IMenuItem item)
        {
            if (ParentFragment == null || ParentFragment.UserVisibleHint) // This Fragment check is here due to the ParentFragment swallowing up the calls
            {
                // Only the tab the user can see handles the item; every other case falls through
                // to the base.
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
            NavigationControl control;
            // The resource entry name is parsed with case ignored, so an item named
            // "feedback_sendbutton" would map to Feedback_SendButton. Returning false still passes
            // the item on to the base handler.
            if (System.Enum.TryParse(Resources.GetResourceEntryName(item.ItemId), true, out control) && control != NavigationControl.Unknown)
            {
                BaseViewModel.NavigationAnalyticsCollector.RegisterControl(control);
            }
            return false;
        }

        public override void OnOptionsMenuClosed(IMenu menu)
        {
            if (!_itemSelected)
            {
                BaseViewModel.NavigationAnalyticsCollector.RegisterEndPoint();
            }
            base.OnOptionsMenuClosed(menu);
        }

        /// <summary>
        /// Overriders can return Unknown to skip sub page registration when the context menu opens.
        /// </summary>
        public virtual NavigationSubPage ContextMenuSubPageName { get { return NavigationSubPage.ContextMenu; } }
    }
}
