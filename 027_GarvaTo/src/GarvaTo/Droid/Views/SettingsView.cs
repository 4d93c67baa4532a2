/*
 * Shows the settings entries as a bound list and handles taps itself rather than through a bound
 * command. Each tap looks up the view model's entry at the tapped position, logs that entry's
 * navigation control for analytics when it has one, and then runs the entry's own command with its
 * parameter. The click listener is attached in OnCreate after the layout is set and detached in
 * OnDestroy.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Views;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.ViewModels.Settings;

namespace GarvaTo.Droid.Views
{
    [Activity(Label = "@string/C_SettingsViewTitle", ScreenOrientation = ScreenOrientation.Portrait, ParentActivity = typeof(MainContainerView))]
    public class SettingsView : ViewBase, AdapterView.IOnItemClickListener
    {
        private MvxListView _settingsList;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.SettingsLayout);

            SettingsList.OnItemClickListener = this;
        }

        protected override void OnDestroy()
        {
            // The listener is cleared before the base teardown, so the list no longer holds a
            // reference to this activity.
            SettingsList.OnItemClickListener = null;
            base.OnDestroy();
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // The position indexes the view model list directly, so the adapter's rows must stay
            // in the same order as SettingsList.
            var settingsListItem = SettingsViewModel.SettingsList[position];

            // Entries whose control is None run their command without an analytics record.
            if (settingsListItem.NavigationControl != Features.UserHistory.Schema.NavigationControl.None)
            {
                Mvx.Resolve<INavigationAnalyticsCollector>().RegisterControl(settingsListItem.NavigationControl);
            }

            settingsListItem.Command.Execute(settingsListItem.CommandParam);
        }

        private SettingsViewModel SettingsViewModel
        {
            get { return ViewModel as SettingsViewModel; }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            // The row template must be set before the items are bound.
            SettingsList.ItemTemplateId = Resource.Layout.SettingsListItemLayout;

            var set = this.CreateBindingSet<SettingsView, SettingsViewModel>();
            // This looks up the list by the same id again instead of using the cached property;
            // both resolve to the SettingsList view.
            set.Bind(FindViewById<MvxListView>(Resource.Id.SettingsList)).To(vm => vm.SettingsList);
            set.Apply();
        }

        public MvxListView SettingsList
        {
            get
            {
                return _settingsList ?? (_settingsList = FindViewById<MvxListView>(Resource.Id.SettingsList));
            }
        }
    }
}
