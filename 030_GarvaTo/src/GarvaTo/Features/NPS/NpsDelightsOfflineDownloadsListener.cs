/*
 * Prompts for feedback once the user has started four offline mix downloads and a download then
 * reports Complete. A persisted counter is bumped on each download start until it reaches the
 * threshold. The listener then stops watching starts and watches download status instead, and on a
 * Complete status it records the prompt as shown and opens the dialog. Each handler first rechecks
 * the shared setting and unsubscribes itself if another trigger has already prompted.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Download;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.NPS
{
    public class NpsDelightsOfflineDownloadsListener : BaseNpsDelights, IInitialisable
    {
        /// <summary>
        /// Compared with the persisted NPSDelightsOfflineCount, so progress survives restarts: with
        /// the count at 3, the next download start raises it to 4 and switches to watching
        /// completions.
        /// </summary>
        private const int OfflineDownloadsThreshold = 4;

        private IDownloadingListener _offlineDownloadingListener;
        private IApplicationSettings _applicationSettings;
        private INetPromoterScoreService _nps;
        private IOfflineMixesModel _offlineMixesModel;

        public NpsDelightsOfflineDownloadsListener(IMessageBoxDisplayer messageBoxDisplayer, IDownloadingListener offlineDownloadingListener, IApplicationSettings applicationSettings, INetPromoterScoreService nps, INpsLauncher npsLauncher, IOfflineMixesModel offlineMixesModel) : base(messageBoxDisplayer, applicationSettings, npsLauncher, nps)
        {
            _offlineDownloadingListener = offlineDownloadingListener;
            _applicationSettings = applicationSettings;
            _nps = nps;
            _offlineMixesModel = offlineMixesModel;
        }

        public bool IsInitialised { get; private set; }

        public Task<bool> InitialiseAsync()
        {
            Logger.Debug(this, "NPS delights offline listener initialising");

            if (NeedToListenToNPSPrompt())
            {
                Logger.Debug(this, "NPS delights offline listener mode");

                _offlineMixesModel.OnMixDownloadStart += OnOfflineDownloadStart;

                _nps.NpsSent += OnNpsSent;
            }

            IsInitialised = true;
            return Task.FromResult(true);
        }

        void OnOfflineDownloadStart()
        {
            if (CheckIfNPSPromptNotSetByOtherTriggers())
            {
                // The counter is capped at the threshold. If it is already 4 from an earlier
                // session, the increment is skipped, but the equality check below still triggers
                // the switch.
                if (_applicationSettings.NPSDelightsOfflineCount < OfflineDownloadsThreshold)
                {
                    _applicationSettings.NPSDelightsOfflineCount++;
                }

                if (_applicationSettings.NPSDelightsOfflineCount == OfflineDownloadsThreshold)
                {
                    // Download starts stop mattering once the count is reached; from here on only
                    // a Complete status can lead to the prompt.
                    _offlineMixesModel.OnMixDownloadStart -= OnOfflineDownloadStart;
                    _offlineDownloadingListener.StatusCalculated += OnOfflineCompleted;
                }
            }
            else
            {
                _offlineMixesModel.OnMixDownloadStart -= OnOfflineDownloadStart;
            }
        }

        void OnOfflineCompleted(object sender, StatusEventArgs e)
        {
            if (CheckIfNPSPromptNotSetByOtherTriggers())
            {
                // Any other status keeps the handler attached, and it waits for the next status
                // calculation.
                if (e.Status == DownloadStatus.Complete)
                {
                    _offlineDownloadingListener.StatusCalculated -= OnOfflineCompleted;
                    // Set before the dialog opens, so the other listeners see it and stand down on
                    // their next event.
                    _applicationSettings.NPSDelightsHasBeenShownPrompt = true;
                    ShowNpsMessageBox();
                    Logger.Debug(this, "Show NPS delight prompt");
                }
            }
            else
            {
                _offlineDownloadingListener.StatusCalculated -= OnOfflineCompleted;
            }
        }
    }
}
