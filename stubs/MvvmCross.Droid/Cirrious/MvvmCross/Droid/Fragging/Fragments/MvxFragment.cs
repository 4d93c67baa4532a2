// Stand-in for Cirrious.MvvmCross.Droid.Fragging.Fragments.MvxFragment (MvvmCross): a support fragment with a binding
// context (made with the activity's inflater when its view is created) whose DataContext is the view model.
using System;
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Fragging.Fragments
{
    public class MvxFragment : Android.Support.V4.App.Fragment, IMvxFragmentView
    {
        private object _pendingDataContext;

        public MvxFragment()
        {
        }

        protected MvxFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext != null ? BindingContext.DataContext : _pendingDataContext; }
            set
            {
                if (BindingContext != null) BindingContext.DataContext = value;
                else _pendingDataContext = value;
            }
        }

        public virtual IMvxViewModel ViewModel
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

        public void EnsureBindingContextSet(Bundle savedInstanceState)
        {
            if (BindingContext != null) return;
            var inflater = Activity?.LayoutInflater ?? LayoutInflater.From(Android.App.Application.Context);
            BindingContext = new MvxAndroidBindingContext(Activity, new MvxSimpleLayoutInflater(inflater), _pendingDataContext);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (BindingContext == null)
            {
                BindingContext = new MvxAndroidBindingContext(Activity, new MvxSimpleLayoutInflater(inflater), _pendingDataContext);
            }
            return null;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }
    }
}
