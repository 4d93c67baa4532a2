using Android.App;
using Android.Content.PM;
using Android.OS;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// The view of LanguageSelectionViewModel (settings, languages): the territory's languages, each with its check box;
    /// leaving the page submits the choice (the view model's pause).
    /// </summary>
    [Activity(Label = "@string/C_SettingsLanguagesTitle", ParentActivity = typeof(SettingsView), ScreenOrientation = ScreenOrientation.Portrait)]
    public class LanguageSelectionView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.View_LanguageSelection);
        }
    }
}
