using GarvaTo.Commands;
using GarvaTo.Features.Advertising;
using GarvaTo.Features.Advertising.Areas;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.AppMigration;
using GarvaTo.Features.Monitoring;
using GarvaTo.Features.Player;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Private.Settings;
using GarvaTo.Private.Types.Advertising.Configuration;
using GarvaTo.ViewModels.Mixes;
using GarvaTo.ViewModels.Shell;
using GarvaTo.ViewModels.Tiles;
using GarvaTo.ViewModels.Shared;
using GarvaTo.ViewModels.Title;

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
