/*
 * Counts completed downloads, radio stations played and items shared, keeping the counts in
 * application settings, and once any count reaches its threshold asks the user whether they will
 * give feedback; answering yes launches an external feedback URI. Counting applies per feedback
 * version: while the fixed version is above the stored last version that gave feedback, the
 * download pipeline and player are subscribed to as they are injected. StopListening unsubscribes,
 * records this version as done and zeroes the counts. It runs both when the prompt is shown and
 * when prompts are disabled or no longer wanted. UI work goes through the dispatcher.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Notification;

namespace Nokia.Media.MusicClient.Models.NetPromoterScore
{
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "The analysis isn't correct. It's about 30 but it thinks it's 50. Wait a year or two.")]
    public sealed class NetPromoterScoreTriggerModel : INetPromoterScoreTriggerModel
    {
        /// <summary>
        /// The keys name application settings entries, and each trigger is the count at which a
        /// prompt becomes due. For example, the eleventh completed download reaches 11 and prompts.
        /// </summary>
        public const string DownloadsCompletedCountKey = "DownloadsCompletedCountKey";
        public const int DownloadsCompletedCountTrigger = 11;
        public const string GigsSharedCountKey = "GigsSharedCountKey";
        public const int GigsSharedCountTrigger = 1;
        public const string LastVersionFeedbackGivenOnKey = "LastVersionFeedbackGivenOnKey";
        public const string StationsLoadedCountKey = "StationsLoadedCountKey";
        public const int StationsLoadedCountTrigger = 6;

        /// <summary>
        /// This fixed version number is compared with the stored one to decide whether feedback is
        /// still wanted.
        /// </summary>
        private readonly IFeedbackVersion _feedbackVersion;
        private IDownloadPipeline _downloadPipeline;
        private IPlayerModel _playerModel;

        public NetPromoterScoreTriggerModel(IFeedbackVersion feedbackVersion)
        {
            _feedbackVersion = feedbackVersion;
        }

        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher { private get; set; }

        [Inject]
        public IApplicationSettings ApplicationSettings { private get; set; }

        [Inject]
        public IApplicationState ApplicationState { private get; set; }

        [Inject]
        public IDownloadPipeline DownloadPipeline
        {
            private get
            {
                return _downloadPipeline;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Only one non-null value is accepted, and a second assignment throws, so the
                // download handler is never subscribed twice.
                if (_downloadPipeline != null)
                {
                    throw new InvalidOperationException("DownloadPipeline should be set once by injection");
                }

                _downloadPipeline = value;

                // The handler is subscribed only while downloads are below the trigger and
                // feedback is still wanted. Both checks read ApplicationSettings, so it must be
                // injected before this property.
                if (DownloadsCompletedCount < DownloadsCompletedCountTrigger
                    && IsFeedbackRequiredForThisVersion())
                {
                    _downloadPipeline.DownloadFinished += OnDownloadFinished;
                }
            }
        }

        [Inject]
        public IMessageBox MessageBox { private get; set; }

        [Inject]
        public INetPromoterScoreSettings NetPromoterScoreSettings { get; set; }

        [Inject]
        public IPlayerModel PlayerModel
        {
            private get
            {
                return _playerModel;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (_playerModel != null)
                {
                    throw new InvalidOperationException("PlayerModel should be set once by injection");
                }

                _playerModel = value;

                // The same rule applies as for the download pipeline: ApplicationSettings must be
                // set first, and only a count below the trigger leads to a subscription.
                if (StationsLoadedCount < StationsLoadedCountTrigger
                    && IsFeedbackRequiredForThisVersion())
                {
                    _playerModel.PlaybackStarted += OnPlaybackStarted;
                }
            }
        }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        [Inject]
        public IVersionModel VersionModel { private get; set; }

        public int DownloadsCompletedCount
        {
            // The counts live in application settings rather than in fields, so StopListening can
            // zero them through the same keys.
            get { return ApplicationSettings.Get<int>(DownloadsCompletedCountKey); }
            set { ApplicationSettings.Set(DownloadsCompletedCountKey, value); }
        }

        public int GigsSharedCount
        {
            get { return ApplicationSettings.Get<int>(GigsSharedCountKey); }
            set { ApplicationSettings.Set(GigsSharedCountKey, value); }
        }

        public int StationsLoadedCount
        {
            get { return ApplicationSettings.Get<int>(StationsLoadedCountKey); }
            set { ApplicationSettings.Set(StationsLoadedCountKey, value); }
        }

        private int LastVersionFeedbackGivenOn
        {
            get
            {
                // The setter stores the value as an invariant-culture string. A missing or empty
                // value means 0, so any version of 1 or more still wants feedback.
                string rawInteger = ApplicationSettings.Get<string>(LastVersionFeedbackGivenOnKey);
                if (!string.IsNullOrEmpty(rawInteger))
                {
                    if (rawInteger.Contains("."))
                    {
                        // Legacy - used to be set to the last application version that was installed and
                        // gave feedback.
                        return _feedbackVersion.Version - 1;
                    }

                    // A value such as "1" gives 1. Convert.ToInt32 throws on any other non-numeric
                    // text that has no dot.
                    return Convert.ToInt32(rawInteger);
                }

                return 0;
            }

            set { ApplicationSettings.Set(LastVersionFeedbackGivenOnKey, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public void OnItemShared()
        {
            if (IsFeedbackRequiredForThisVersion())
            {
                // The count rises on the next activation, not now. Each subscription fires once
                // and then removes itself.
                ApplicationState.Activated += OnApplicationActivatedAfterGigShared;
            }
        }

        public void StopListening()
        {
            // The null checks allow this to be called before injection has finished.
            if (DownloadPipeline != null)
            {
                DownloadPipeline.DownloadFinished -= OnDownloadFinished;
            }

            if (PlayerModel != null)
            {
                PlayerModel.PlaybackStarted -= OnPlaybackStarted;
            }

            // Recording the current version makes IsFeedbackRequiredForThisVersion false until the
            // fixed version rises.
            LastVersionFeedbackGivenOn = _feedbackVersion.Version;

            DownloadsCompletedCount = 0;
            StationsLoadedCount = 0;
            GigsSharedCount = 0;
        }

        private void DelightfulMomentQuestionCallback(IAsyncResult asyncResult)
        {
            // Index 0 is the OK button set up in ShowDelightfulMomentQuestion. A dismissed box
            // gives null, and any other index, such as 1 for Not now, returns here.
            int? response = MessageBox.EndShow(asyncResult);

            const int YesButtonIndex = 0;
            if (!response.HasValue || response != YesButtonIndex)
            {
                return;
            }

            // The URI is built and launched on the UI thread. It carries the settings ids, the app
            // version, the localised app names and the user's subscription type.
            ApplicationDispatcher.UiDispatch(
                () =>
                {
                    string feedbackLinkText =
                        string.Format(
                            "nokiafeedback://app/?"
                            + "projectId={0}&"
                            + "sourceId={1}&"
                            + "release={2}&"
                            + "appName={3}&"
                            + "appNameCap={4}&"
                            + "supportedOrientations=Portrait&"
                            + "environment=PROD&"
                            + "genName1=UserType&"
                            + "genValue1={5}",
                            NetPromoterScoreSettings.Id,
                            NetPromoterScoreSettings.SourceId,
                            VersionModel.Version,
                            Translations.Resource.ApplicationNameTitlecase,
                            Translations.Resource.ApplicationNameUppercase,
                            SignInManager.CurrentUserSubscriptionType);

                    Windows.System.Launcher.LaunchUriAsync(new Uri(feedbackLinkText, UriKind.Absolute));
                });
        }

        private bool IsFeedbackRequiredForThisVersion()
        {
            return _feedbackVersion.Version > LastVersionFeedbackGivenOn;
        }

        private void NagIfRequired()
        {
            // When prompts are disabled in the store configuration, or feedback is no longer
            // wanted, StopListening drops the subscriptions and marks this version as done.
            if (!StoreSettings.Configuration.NpsDisabled
                && IsFeedbackRequiredForThisVersion())
            {
                // Any single threshold is enough. For example, 6 stations played with 0 downloads
                // still prompts.
                bool isNagPointTriggered =
                    DownloadsCompletedCount >= DownloadsCompletedCountTrigger
                    || StationsLoadedCount >= StationsLoadedCountTrigger
                    || GigsSharedCount >= GigsSharedCountTrigger;

                if (isNagPointTriggered)
                {
                    ShowDelightfulMomentQuestion();
                }
            }
            else
            {
                StopListening();
            }
        }

        private void OnApplicationActivatedAfterGigShared(object sender, ApplicationStateActivateEventArgs applicationStateActivateEventArgs)
        {
            ApplicationState.Activated -= OnApplicationActivatedAfterGigShared;
            GigsSharedCount++;
            NagIfRequired();
        }

        private void OnDownloadFinished(IDownload download)
        {
            // Every finished download triggers a check, but only completed downloads add to the
            // count.
            if (download.DownloadState == DownloadState.Complete)
            {
                DownloadsCompletedCount++;
            }

            NagIfRequired();
        }

        private void OnPlaybackStarted(object sender, PlaybackStartedEventArgs eventArgs)
        {
            // Only playback that has a radio instance id counts as a station, and other playback
            // is ignored.
            if (!string.IsNullOrEmpty(eventArgs.RadioInstanceId))
            {
                StationsLoadedCount++;
                NagIfRequired();
            }
        }

        private void ShowDelightfulMomentQuestion()
        {
            // Listening stops first, so events that arrive while the box is open cannot prompt
            // again. The version is recorded even if the user declines.
            StopListening();

            ApplicationDispatcher.UiDispatch(
                () =>
                {
                    var buttons = new[]
                                  {
                                      Translations.Resource.MessageBoxOkButton,
                                      Translations.Resource.NPSDelightfulMomentQuestionNotNow
                                  };

                    // The default button index 0 is OK, and the answer comes back through
                    // DelightfulMomentQuestionCallback.
                    MessageBox.BeginShow(
                        Translations.Resource.NPSDelightfulMomentQuestionTitle,
                        Translations.Resource.NPSDelightfulMomentQuestion,
                        buttons,
                        0,
                        DelightfulMomentQuestionCallback,
                        null);
                });
        }
    }
}
