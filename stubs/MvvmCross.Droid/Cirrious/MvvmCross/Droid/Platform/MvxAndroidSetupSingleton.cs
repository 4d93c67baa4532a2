// Stand-in for Cirrious.MvvmCross.Droid.Platform.MvxAndroidSetupSingleton (MvvmCross): finds the app's Setup class
// (a MvxAndroidSetup subclass taking a Context), runs it once, and tells the splash screen when it is done.
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Cirrious.CrossCore.Exceptions;
using Cirrious.MvvmCross.Droid.Views;

namespace Cirrious.MvvmCross.Droid.Platform
{
    public class MvxAndroidSetupSingleton
    {
        private static MvxAndroidSetupSingleton _instance;
        private readonly MvxAndroidSetup _setup;
        private IMvxAndroidSplashScreenActivity _splash;
        private bool _initializing;

        private MvxAndroidSetupSingleton(MvxAndroidSetup setup)
        {
            _setup = setup;
        }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            if (_instance != null) return _instance;
            var setupType = FindSetupType() ?? throw new MvxException("Could not find a Setup class for application");
            var setup = (MvxAndroidSetup)Activator.CreateInstance(setupType, applicationContext);
            _instance = new MvxAndroidSetupSingleton(setup);
            return _instance;
        }

        private static Type FindSetupType()
        {
            foreach (var assembly in StandIn.Android.Manifest.Assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                var setup = types.FirstOrDefault(t => t.Name == "Setup" && !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t) && t.GetConstructor(new[] { typeof(Context) }) != null);
                if (setup != null) return setup;
            }
            return null;
        }

        public MvxAndroidSetup Setup
        {
            get { return _setup; }
        }

        public void EnsureInitialized()
        {
            if (_setup.IsInitialized || _initializing) return;
            _initializing = true;
            try
            {
                _setup.Initialize();
            }
            finally
            {
                _initializing = false;
            }
        }

        public void InitializeFromSplashScreen(IMvxAndroidSplashScreenActivity splashScreen)
        {
            _splash = splashScreen;
            if (_setup.IsInitialized)
            {
                StandIn.Android.UiQueue.Post(() => _splash?.InitializationComplete(), TimeSpan.Zero);
                return;
            }
            StandIn.Android.UiQueue.Post(() =>
            {
                EnsureInitialized();
                _splash?.InitializationComplete();
            }, TimeSpan.Zero);
        }

        public void RemoveSplashScreen(IMvxAndroidSplashScreenActivity splashScreen)
        {
            if (_splash == splashScreen) _splash = null;
        }
    }
}
