/*
 * Implements ISubscriptionRedirectService purely by navigation: one method opens the subscriptions
 * screen, the other opens the packages screen with the offering's detail id in the bundle.
 */
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Purchase;
using GarvaTo.Features.Upsell;
using GarvaTo.ViewModels.Payments;

namespace GarvaTo.ViewModels
{
	public class SubscriptionRedirectServiceViewModel : MvxViewModel, ISubscriptionRedirectService
	{
		public void ShowSubscriptionsViewModel()
		{
			ShowViewModel<SubscriptionsViewModel>();
		}

		public void ShowSubscriptionPackagesViewModel(OfferingWrapper offering)
		{
			var bundle = new MvxBundle();
			bundle.Data.Add(SubscriptionPackagesViewModel.SubProductTypeKeyParamter, offering.Details.Id);
			ShowViewModel<SubscriptionPackagesViewModel>(bundle);
		}
	}
}
