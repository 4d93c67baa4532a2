/*
 * View model for a mandatory upgrade screen. Its command resolves an ITaskLauncher from the Mvx
 * container each time it runs and opens the store for the upgrade. The resume and pause hooks do
 * nothing.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;

namespace GarvaTo.ViewModels.Upgrade
{
    public class MandatoryUpgradeViewModel : BaseViewModel
    {
        public ICommand UpgradeCommand
        {
            get
            {
                return new MvxCommand(() => Cirrious.CrossCore.Mvx.Resolve<GarvaTo.Features.ClientSpecific.ITaskLauncher>().LaunchStoreForUpgrade());
            }
        }

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            return TaskUtility.NoOperation();
        }
        public override void PauseHook()
        {
        }
    }
}
