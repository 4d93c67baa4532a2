using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Droid.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Android.OS;

namespace Nokia.Music.Client.Droid.Views
{

    /// <summary>
    /// Action bar activity with MvvmCross data binding. Layouts set by resource id are inflated
    /// through the binding inflater.
    /// </summary>
    public abstract class MvxActionBarActivity : MvxActionBarEventSourceActivity, IMvxAndroidView, IMvxLayoutInflater
    {
        protected MvxActionBarActivity()
        {
            // Created in the constructor so the binding context exists before any layout is
            // inflated.
            this.BindingContext = new MvxAndroidBindingContext(this, this);
            this.AddEventListeners();
        }

        #region IMvxBindingActivity

        public object DataContext
        {
            get
            {
                return this.BindingContext.DataContext;
            }

            set
            {
                this.BindingContext.DataContext = value;
            }
        }

        public IMvxViewModel ViewModel
        {
            get
            {
                // Null when the data context is not an IMvxViewModel.
                return this.DataContext as IMvxViewModel;
            }

            set
            {
                // The data context is set before OnViewModelSet runs, so overrides already see the
                // bound view model.
                this.DataContext = value;
                this.OnViewModelSet();
            }
        }

        #endregion

        #region IMvxDroidView Implementation

        public void MvxInternalStartActivityForResult(Intent intent, int requestCode)
        {
            this.StartActivityForResult(intent, requestCode);
        }

        #endregion

        #region IMvxBindingContextOwner Implementation

        public IMvxBindingContext BindingContext { get; set; }

        /// <summary>
        /// Inflating through BindingInflate attaches the layout's bindings, which a plain inflate
        /// would not.
        /// </summary>
        public override void SetContentView(int layoutResId)
        {
            var view = this.BindingInflate(layoutResId, null);
            this.SetContentView(view);

            ViewGroup root = view as ViewGroup;
            // A hidden snackbar container is added only when the root is a ViewGroup and lacks
            // one, which avoids a duplicate id.
            if (root != null && root.FindViewById<ViewGroup>(Resource.Id.SnackbarContainerView) == null)
            {
                // Add container if not already present
                root.AddView(new FrameLayout(this.BaseContext)
                {
                    Id = Resource.Id.SnackbarContainerView,
                    Visibility = ViewStates.Gone
                });
            }
        }

        protected virtual void OnViewModelSet()
        {
        }
        #endregion
    }
}
