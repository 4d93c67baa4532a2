using Android.OS;
using GarvaTo.Droid.BackgroundAudio;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// The binder that my Android bound client and service use to communicate
    /// </summary>
    public class BackgroundAudioBinder : Binder
    {
        /// <summary>
        /// The service instance 
        /// </summary>
        private readonly AndroidPlaybackService _service;

        /// <summary>
        /// Initialise the supplied service into this BackgroundAudioBinder
        /// </summary>
        /// <param name="service"></param>
        public BackgroundAudioBinder(AndroidPlaybackService service)
        {
            _service = service;
        }

        /// <summary>
        /// Bound clients in the same process reach the service instance directly through this
        /// property.
        /// </summary>
        public AndroidPlaybackService Service
        {
            get { return _service; }
        }
    }
}
