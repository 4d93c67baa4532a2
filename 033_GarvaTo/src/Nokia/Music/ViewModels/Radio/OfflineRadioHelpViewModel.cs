namespace Nokia.Music.ViewModels.Radio
{
    using Nokia.Music.Features.Offline;
    using Nokia.Music.Features.UserHistory.Schema;

    public class OfflineRadioHelpViewModel : BaseViewModel
    {

        private IOfflineMixesModel _offlineMixesModel;

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.OfflineRadioHelp; }
        }

        public OfflineRadioHelpViewModel(IOfflineMixesModel offlineMixesModel)
        {
            this._offlineMixesModel = offlineMixesModel;
        }

        /// <summary>
        /// Gets the offline stations limit.
        /// </summary>
        /// <value>
        /// The offline stations limit.
        /// </value>
        public int OfflineStationsLimit
        {
            // Read straight from the model on every get, so it reflects the model's current limit.
            get { return _offlineMixesModel.OfflineStationsLimit; }
        }

        /// <summary>
        /// Gets a value indicating whether there is unlimited offline mixes.
        /// </summary>
        /// <value>
        /// <c>true</c> if there is unlimited offline mixes; otherwise, <c>false</c>.
        /// </value>
        public bool UnlimitedOfflineMixes
        {
            // When true, OfflineStationsLimit is not the only thing to show; the page shows the
            // mixes as unlimited.
            get { return _offlineMixesModel.UnlimitedOfflineMixes; }
        }
    }
}
