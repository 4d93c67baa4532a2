/*
 * Shows the FTU featured mixes layout in a full activity whose action bar offers neither the home
 * button nor the up arrow.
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
    public class FTUFeaturedMixesView : ViewBase
    {
      
		/// <summary>
		/// The body is empty and does not call the base method, so this screen adds no menu items
		/// of its own.
		/// </summary>
		protected override void OnInflateMenu ( global::Android.Views.IMenu menu )
		{
		}
        
		protected override void OnCreate ( global::Android.OS.Bundle bundle )
		{
			base.OnCreate ( bundle );
			this.SetContentView ( Resource.Layout.FTUFeaturedMixes );
			this.ActionBar.SetHomeButtonEnabled( false );
			this.ActionBar.SetDisplayHomeAsUpEnabled( false );
		}
    }
}
