/*
 * A settings screen with two switches, one for cellular and one for Wi-Fi. Each switch is bound
 * two-way to a high-quality audio flag on the view model, so flipping a switch writes its flag and
 * a change to the flag moves the switch. OnCreate sets the layout. The bindings find the switches
 * by id, so the layout must already be set when they are created.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.ViewModels.Settings;

namespace GarvaTo.Droid.Views
{
    [Activity(Label = "@string/C_SettingsAudioQualityHeading", ParentActivity = typeof(SettingsView), ScreenOrientation = ScreenOrientation.Portrait)]
    public class AudioQualityView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AudioQualityView);
        }

        /// <summary>
        /// Hides a base member of the same name. Because it uses `as`, it returns null when the
        /// view model is of another type.
        /// </summary>
        private new AudioQualityViewModel AudioQualityViewModel
        {
            get { return ViewModel as AudioQualityViewModel; }
        }

        /// <summary>
        /// Finds and caches the switch on first read. If it is read before the layout is set,
        /// FindViewById yields null, nothing is cached, and the next read tries again.
        /// </summary>
        public SwitchCompat CellularSwitch
        {
            get { return _cellularSwitch ?? (_cellularSwitch = FindViewById<SwitchCompat>(Resource.Id.switchCellular)); }
        }
        SwitchCompat _cellularSwitch;

        public SwitchCompat WifiSwitch
        {
            get { return _wifiSwitch ?? (_wifiSwitch = FindViewById<SwitchCompat>(Resource.Id.switchWifi)); }
        }
        SwitchCompat _wifiSwitch;

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<AudioQualityView, AudioQualityViewModel>();
                // TwoWay mode lets each switch both show and update its flag. Apply on the next
                // lines is what makes the set take effect.
                set.Bind(FindViewById<SwitchCompat>(Resource.Id.switchCellular)).To(vm => vm.UseHighQualityOverCellular).Mode(Cirrious.MvvmCross.Binding.MvxBindingMode.TwoWay);
                set.Bind(FindViewById<SwitchCompat>(Resource.Id.switchWifi)).To(vm => vm.UseHighQualityOverWifi).Mode(Cirrious.MvvmCross.Binding.MvxBindingMode.TwoWay);
                set.Apply();
        }
    }
}
