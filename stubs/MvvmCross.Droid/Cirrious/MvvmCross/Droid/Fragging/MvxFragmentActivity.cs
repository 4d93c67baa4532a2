// Stand-in for Cirrious.MvvmCross.Droid.Fragging.MvxFragmentActivity (MvvmCross): a support fragment activity that is
// an MvvmCross view (its view model is loaded from its intent when it is created).
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Droid.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Fragging
{
    public class MvxFragmentActivity : Android.Support.V4.App.FragmentActivity, IMvxEventSourceActivity, IMvxAndroidView
    {
        public MvxFragmentActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
            this.AddEventListeners();
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public IMvxViewModel ViewModel
        {
            get { return DataContext as IMvxViewModel; }
            set
            {
                DataContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet()
        {
        }

        public void MvxInternalStartActivityForResult(Intent intent, int requestCode)
        {
            StartActivityForResult(intent, requestCode);
        }

        public override void SetContentView(int layoutResId)
        {
            var view = this.BindingInflate(layoutResId, null);
            SetContentView(view);
        }

        protected override void OnCreate(Bundle bundle)
        {
            CreateWillBeCalled?.Invoke(this, new MvxValueEventArgs<Bundle>(bundle));
            base.OnCreate(bundle);
            CreateCalled?.Invoke(this, new MvxValueEventArgs<Bundle>(bundle));
        }

        protected override void OnDestroy()
        {
            DestroyCalled?.Invoke(this, EventArgs.Empty);
            base.OnDestroy();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            NewIntentCalled?.Invoke(this, new MvxValueEventArgs<Intent>(intent));
        }

        protected override void OnResume()
        {
            base.OnResume();
            ResumeCalled?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPause()
        {
            PauseCalled?.Invoke(this, EventArgs.Empty);
            base.OnPause();
        }

        protected override void OnStart()
        {
            base.OnStart();
            StartCalled?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            RestartCalled?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnStop()
        {
            StopCalled?.Invoke(this, EventArgs.Empty);
            base.OnStop();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            SaveInstanceStateCalled?.Invoke(this, new MvxValueEventArgs<Bundle>(outState));
            base.OnSaveInstanceState(outState);
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            ActivityResultCalled?.Invoke(this, new MvxValueEventArgs<MvxActivityResultParameters>(new MvxActivityResultParameters(requestCode, resultCode, data)));
            base.OnActivityResult(requestCode, resultCode, data);
        }

        public event EventHandler<MvxValueEventArgs<Bundle>> CreateWillBeCalled;
        public event EventHandler<MvxValueEventArgs<Bundle>> CreateCalled;
        public event EventHandler DestroyCalled;
        public event EventHandler<MvxValueEventArgs<Intent>> NewIntentCalled;
        public event EventHandler ResumeCalled;
        public event EventHandler PauseCalled;
        public event EventHandler StartCalled;
        public event EventHandler RestartCalled;
        public event EventHandler StopCalled;
        public event EventHandler<MvxValueEventArgs<Bundle>> SaveInstanceStateCalled;
        public event EventHandler<MvxValueEventArgs<MvxStartActivityForResultParameters>> StartActivityForResultCalled;
        public event EventHandler<MvxValueEventArgs<MvxActivityResultParameters>> ActivityResultCalled;
        public event EventHandler DisposeCalled;
    }
}
