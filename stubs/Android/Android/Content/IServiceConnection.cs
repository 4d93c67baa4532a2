// Stand-in for android.content.ServiceConnection as bound by Xamarin.Android.
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public interface IServiceConnection : IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);

        void OnServiceDisconnected(ComponentName name);
    }
}
