/*
 * A debug settings screen with a single switch bound two-way to the view model's enhanced logging
 * flag, so the switch and the setting follow each other in both directions.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;

namespace GarvaTo.Droid.Views
{
    [Activity(Label = "Debug", ParentActivity = typeof(SettingsView), ScreenOrientation = ScreenOrientation.Portrait)]
    public class DebugView : ViewBase
    {
        /// <summary>
        /// Returns null when the current view model is not a DebugViewModel.
        /// </summary>
        public new DebugViewModel DebugViewModel
        {
            get { return ViewModel as DebugViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.DebugView);
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            // Builds, binds and applies the set in one chain. The switch is found by id in the
            // layout that OnCreate sets.
            this.CreateBindingSet<DebugView, DebugViewModel>()
                .Bind(FindViewById<SwitchCompat>(Resource.Id.switchEnhanceLogging)).To(vm => vm.EnhancedLogging).Mode(Cirrious.MvvmCross.Binding.MvxBindingMode.TwoWay)
                .Apply();
        }
    }
}
