/*
 * Base fragment that passes pause and resume to the bound BaseViewModel's PauseHook and
 * ResumeHookAsync(false), and breaks into an attached debugger when no view model is bound.
 */
using System.Diagnostics;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Nokia.Music.ViewModels;

namespace Nokia.Music.Client.Droid.Views
{
    public abstract class FragmentBase : MvxFragment
    {
        public override void OnPause()
        {
            base.OnPause();
            var baseViewModel = (BaseViewModel)this.ViewModel;
            if (baseViewModel != null)
            {
                baseViewModel.PauseHook();
                // Returning here skips the debugger check, which is reached only when no view
                // model is bound.
                return;
            }

            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// This is async void, so the resume hook is awaited after base.OnResume returns, and
        /// Android does not wait for it.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            var baseViewModel = (BaseViewModel)this.ViewModel;
            if (baseViewModel != null)
            {
                await baseViewModel.ResumeHookAsync(false);
            }
            else if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }
    }
}
