using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Nokia.Dormevo.Sdk.ViewModel;
using Nokia.Noa.Sdk.Utilities;
using Windows.UI.ViewManagement;

namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// The view model members the Windows (WinRT) pages use: property change notification with
    /// SetProperty, the shared master view model, the window layout and completing the sign-in task.
    /// </summary>
    public partial class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The view model shared by all pages of the Windows sign-in UI.</summary>
        internal MasterViewModel MasterViewModel
        {
            get { return MasterViewModel.GetInstance(); }
        }

        /// <summary>How the window shows the page (full screen, snapped, ...), set on every size change.</summary>
        internal ApplicationViewState ViewState { get; private set; }

        /// <summary>The page's width, set on every size change.</summary>
        internal double ViewWidth { get; private set; }

        /// <summary>Records the window layout the page is shown in.</summary>
        internal void SetUiProperties(ApplicationViewState viewState, double width)
        {
            ViewState = viewState;
            ViewWidth = width;
            OnPropertyChanged("ViewState");
            OnPropertyChanged("ViewWidth");
        }

        /// <summary>Sets the field and raises PropertyChanged when the value changed; true when it did.</summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>Ends the running sign-in with this result (the first result wins).</summary>
        internal void SetSignInTaskComplete(NoaErrorPrivate error)
        {
            var task = MasterViewModel.GetInstance().SignInTask;
            if (task != null)
            {
                task.TrySetResult(error);
            }
        }
    }
}
