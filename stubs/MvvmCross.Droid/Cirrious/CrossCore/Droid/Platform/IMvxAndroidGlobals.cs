// Stand-in for Cirrious.CrossCore.Droid.IMvxAndroidGlobals (MvvmCross).
using System.Reflection;
using Android.Content;

namespace Cirrious.CrossCore.Droid.Platform
{
    public interface IMvxAndroidGlobals
    {
        string ExecutableNamespace { get; }

        Assembly ExecutableAssembly { get; }

        Context ApplicationContext { get; }
    }
}
