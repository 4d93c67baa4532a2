using GarvaTo.Features.Offline;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Strings;

namespace GarvaTo.ViewModels.Radio
{
    /// <summary>
    /// Explains offline station limits, showing either the unlimited text or the numeric limit.
    /// </summary>
    public class OfflineRadioHelpViewModel : BaseViewModel
    {
        private IOfflineMixesModel _offlineMixesModel;

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.CantDownloadPage; }
        }

        public OfflineRadioHelpViewModel(IOfflineMixesModel offlineMixesModel)
        {
            _offlineMixesModel = offlineMixesModel;
        }

        /// <summary>
        /// Translated string to display whether the user is able to download any number of stations for offline playback or how many a specific user is able to download
        /// </summary>
        public string HelpText
        {
            // The limit is formatted into the text only when mixes are not unlimited.
            get { return UnlimitedOfflineMixes ? Translation.C_OfflineHelpUnlimitedBody : string.Format(Translation.C_OfflineHelpBody, OfflineStationsLimit); }
        }

        /// <summary>
        /// Number of stations which may be downloaded for offline playback
        /// </summary>
        public int OfflineStationsLimit
        {
            get { return this._offlineMixesModel.OfflineStationsLimit; }
        }

        /// <summary>
        /// Flag to determine whether the user is restricted in the number of mixes they wish to download for offline playback
        /// </summary>
        public bool UnlimitedOfflineMixes
        {
            get { return this._offlineMixesModel.UnlimitedOfflineMixes; }
        }
    }
}
