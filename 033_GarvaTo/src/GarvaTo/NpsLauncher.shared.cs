/*
 * Implements INpsLauncher by asking MvvmCross navigation to show NpsViewModel when the feedback
 * page is requested.
 */
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;
using GarvaTo.ViewModels.Settings;

namespace GarvaTo {
    public class NpsLauncher : MvxNavigatingObject, INpsLauncher
    {
        public void GoToFeedbackPage()
        {
            ShowViewModel<NpsViewModel>();
        }
    }
}
