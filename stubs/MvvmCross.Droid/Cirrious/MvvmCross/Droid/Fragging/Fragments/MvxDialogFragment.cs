// Stand-in for Cirrious.MvvmCross.Droid.Fragging.Fragments.MvxDialogFragment (MvvmCross).
using System;
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Fragging.Fragments
{
    public class MvxDialogFragment : Android.Support.V4.App.DialogFragment, IMvxFragmentView
    {
        private object _pendingDataContext;

        public MvxDialogFragment()
        {
        }

        protected MvxDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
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
    }
}
