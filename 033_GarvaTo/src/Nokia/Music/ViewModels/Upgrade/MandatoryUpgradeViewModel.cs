/*
 * View model for a forced-upgrade screen whose only action opens the store to upgrade; its resume
 * and pause hooks do nothing.
 */
using Nokia.Music.Features.Environment;
using Nokia.Music.Strings;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace Nokia.Music.ViewModels.Upgrade
{
    public class MandatoryUpgradeViewModel : BaseViewModel
    {
        #region Commands

        public ICommand UpgradeCommand
        {
            get
            {
                // Builds a new command on each read and gives it no can-execute check, so it is
                // always enabled.
                return new MvxCommand(() =>
                    {
                        TaskLauncher.LaunchStoreForUpgrade();
                    });
            }
        }

        #endregion

        #region Lifecycle Overrides

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {   
            //do nothing
            return System.Threading.Tasks.TaskUtility.NoOperation();
        }


        /// <summary>
        /// Left empty and does not call base.PauseHook.
        /// </summary>
        public override void PauseHook()
        {
            
        }

        #endregion
    }
}
