/*
 * Builds a preview radio context for a full-length clip station, using dependencies set through
 * injected properties. Create records the creation time first, constructs a
 * PreviewRadioDataProvider in FullLengthClip mode, and then wraps it in a context chosen by the
 * provider's playback mode. The class is marked Obsolete.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    using Nokia.Music.Private;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Debugging;
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;
    using Nokia.Media.MusicClient.Models.Device;
    using Nokia.Media.MusicClient.Models.Premium;
    using Nokia.Media.MusicClient.Models.Radio.FullLengthClip;
    using Nokia.Media.MusicClient.Models.Radio.Preview;
    using System;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Utilities.Culture;
    using Nokia.Utilities;

    /// <summary>
    /// Provides the functionality to create an <see cref="IRadioContext"/> and if required
    /// its associated <see cref="IRadioDataProvider"/> for the given radio provider type.
    /// </summary>
    [Obsolete]
    public sealed class RadioContextFactory : IRadioContextFactory
    {
        #region Properties

        /// <summary>
        /// Injected dependencies are handed to each new data provider. A null sign-in manager,
        /// device entitlements or image provider makes the provider constructor throw
        /// ArgumentNullException.
        /// </summary>
        [Inject]
        public IApplicationCulture ApplicationCulture { private get; set; }

        [Inject]
        public IAudioQualityManager AudioQualityManager { get; set; }

        [Inject]
        public IRadioDataRepository DataRepository { private get; set; }

        [Inject]
        public IDeviceEntitlements DeviceEntitlements { private get; set; }

        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        [Inject]
        public IPreviewRadioImageProvider PreviewRadioImageProvider { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        #endregion Properties

        #region Public Methods and Operators 

        public IRadioContext Create(IFullLengthClipStation clipStation)
        {
            // The timestamp is taken before the provider is built, so it comes before any
            // repository work the provider constructor does.
            DateTime createdDate = DateTime.UtcNow;
            IRadioDataProvider dataProvider = this.CreateFullLengthClipDataProvider(clipStation, RadioPlaybackMode.FullLengthClip);

            return this.CreateContext(dataProvider, createdDate);
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Only FullLengthClip has a context type. Any other playback mode throws
        /// InvalidOperationException before the ContextCreated debug line is written.
        /// </summary>
        private IRadioContext CreateContext(IRadioDataProvider dataProvider, DateTime createdDate)
        {
            IRadioContext radioContext;
            switch (dataProvider.PlaybackMode)
            {
                case RadioPlaybackMode.FullLengthClip:
                    radioContext = new PreviewRadioContext(dataProvider, DataRepository, createdDate);
                    break;
                default:
                    throw new InvalidOperationException();
            }

            RadioDebug.WriteLine(DebugPlayState.ContextCreated);
            return radioContext;
        }

        /// <summary>
        /// The finally block writes the Exit debug line whether the constructor returns or throws.
        /// </summary>
        private IRadioDataProvider CreateFullLengthClipDataProvider(IFullLengthClipStation clipStation, RadioPlaybackMode playbackMode)
        {
            try
            {
                return new PreviewRadioDataProvider(
                    MusicClientFactory,
                    ApplicationCulture,
                    DataRepository,
                    playbackMode,
                    SignInManager,
                    DeviceEntitlements,
                    PreviewRadioImageProvider,
                    clipStation);
            }
            finally
            {
                RadioDebug.WriteLine(DebugPlayState.Exit);
            }
        }

        #endregion Methods
    }
}
