// Stand-in for Cirrious.MvvmCross.ViewModels.IMvxNotifyPropertyChanged (MvvmCross).
using System.ComponentModel;

namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        bool ShouldAlwaysRaiseInpcOnUserInterfaceThread();

        void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value);

        void RaisePropertyChanged(string whichProperty);

        void RaisePropertyChanged(PropertyChangedEventArgs changedArgs);
    }
}
