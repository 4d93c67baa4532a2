using GarvaTo.Commands;
using GarvaTo.Features.Advertising;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Player;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Settings;
using GarvaTo.ViewModels.Mixes;

namespace GarvaTo.ViewModels.Advertising
{
    /// <summary>
    /// Base class for all advert view models
    /// </summary>
    public abstract class BaseAdViewModel : BaseViewModel
    {
        /// <summary>
        /// Constructs BaseAdViewModel the specified advert controller
        /// </summary>
        /// <param name="adController">Advert controller</param>
        public BaseAdViewModel(IAdvertisingController adController)
        {
            // The controller is required; UsingGarvaToApi reads it without a null check.
            _adController = adController;
        }



        /// <summary>
        /// Using GarvaTo API server to serve ad creatives
        /// </summary>
        public bool UsingGarvaToApi
        {
            get { return _adController.UsingGarvaToApi; }
        }

        #region Private Members

        private IAdvertisingController _adController;

        #endregion
    }
}
