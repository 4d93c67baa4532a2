/*
 * Shows a view model request inside a container resource with optional entry and exit animations,
 * and hides a request.
 */
using Cirrious.MvvmCross.Droid.Views;
using Android.Support.V4.App;

namespace GarvaTo.Droid.ClientSpecific
{
    public interface IExtendedAndroidViewPresenter
    {
        void Show(Cirrious.MvvmCross.ViewModels.MvxViewModelRequest request, int containerResId, int? entryAnimation = null, int? exitAnimation = null);

        void Hide(Cirrious.MvvmCross.ViewModels.MvxViewModelRequest request);
    }
}
