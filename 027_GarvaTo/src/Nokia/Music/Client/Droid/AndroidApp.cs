namespace Nokia.Music.Client.Droid
{
    using Nokia.Music.Droid.Backgroundaudio;
    using Android.Content;
    using Nokia.Music.ViewModels;

    /// <summary>
    /// Gives the shared App the Android context and the optional playback service connection for
    /// dependency registration.
    /// </summary>
    class AndroidApp : App
    {
        private readonly Context _context;
        private readonly ServiceConnection _serviceConnection;

        /// <summary>
        /// Constructor which takes context and service connection as parameter.
        /// </summary>
        /// <param name="context">Current Application context.</param>
        /// <param name="serviceConnection">ServiceConnection instance.</param>
        public AndroidApp(Context context, ServiceConnection serviceConnection)
        {
            _context = context;
            _serviceConnection = serviceConnection;
        }

        /// <summary>
        /// Constructor which takes only the current context as input.
        /// </summary>
        /// <param name="context">Current Application context.</param>
        public AndroidApp(Context context)
        {
            _context = context;
        }

        protected override IDependenciesRegister CreateDepenedenciesRegister()
        {
            return new AndroidDependenciesRegister(_context, _serviceConnection);
        }
    }
}
