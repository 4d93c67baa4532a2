/*
 * Hosts the first-run tour as a portrait-only activity built on ViewBase. OnCreate inflates the
 * ftu layout. FtuTourViewModel exposes the bound view model cast to its tour type, which gives
 * null for any other type.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using GarvaTo.ViewModels.FTU;

namespace GarvaTo.Droid.Views
{
    [Activity(Label = "FTU TOUR", ParentActivity = typeof(MainContainerView), ScreenOrientation = ScreenOrientation.Portrait)]
    public class FtuTourView : ViewBase
    {
        FtuTourViewModel FtuTourViewModel
        {
            get { return this.ViewModel as FtuTourViewModel; }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.ftu);
        }

        public override void PostSetContentViewAction()
        {
            base.PostSetContentViewAction();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Skipping the tour behaves like pressing back, so the activity leaves through the usual
        /// back handling.
        /// </summary>
        void OnSkipButtonClicked(object sender, System.EventArgs e)
        {
            OnBackPressed();
        }
    }
}
