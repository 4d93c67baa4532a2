// Stand-in for android.view.KeyCharacterMap (the stand-in device has on-screen navigation, no hardware keys).
namespace Android.Views
{
    public class KeyCharacterMap : Java.Lang.Object
    {
        public static bool DeviceHasKey(Keycode keyCode)
        {
            return false;
        }
    }
}
