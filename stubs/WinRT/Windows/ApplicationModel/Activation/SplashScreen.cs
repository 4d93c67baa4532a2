// Stand-in for Windows.ApplicationModel.Activation.SplashScreen (Windows Runtime): the launch splash
// screen, whose image sits in the middle of the stand-in window.
using Windows.Foundation;

namespace Windows.ApplicationModel.Activation
{
    public sealed class SplashScreen
    {
        /// <summary>Host hook: the splash screen of a launch.</summary>
        public SplashScreen(Rect imageLocation)
        {
            this.ImageLocation = imageLocation;
        }

        public event TypedEventHandler<SplashScreen, object> Dismissed;

        public Rect ImageLocation { get; private set; }

        /// <summary>Host hook: called when the app has replaced the splash screen with its own content.</summary>
        public void Dismiss()
        {
            var handler = this.Dismissed;
            if (handler != null)
            {
                handler(this, null);
            }
        }
    }
}
