// Stand-in for android.content.SharedPreferences.OnSharedPreferenceChangeListener.
using Android.Runtime;

namespace Android.Content
{
    public interface ISharedPreferencesOnSharedPreferenceChangeListener : IJavaObject
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }
}
