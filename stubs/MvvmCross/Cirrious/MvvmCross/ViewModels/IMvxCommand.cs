// Stand-in for Cirrious.MvvmCross.ViewModels.IMvxCommand (MvvmCross).
using System.Windows.Input;

namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();

        void Execute();

        bool CanExecute();
    }
}
