/*
 * Opens an activity that only shows the offline radio help layout, with the base view setup done
 * first.
 */
namespace Nokia.Music.Client.Droid.Views
{
    using Android.App;
    using Android.OS;
    using Android.Runtime;
    using Android.Widget;
	using Nokia.Music.Navigation;
    using ClientSpecific;
	using Nokia.Music.Types;

    [Activity]
    public class OfflineRadioHelpView : ViewBase
    {
        protected override void OnCreate ( Bundle bundle )
		{
			base.OnCreate ( bundle );
			this.SetContentView ( Resource.Layout.OfflineRadioHelp );
		}
    }
}
