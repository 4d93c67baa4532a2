/*
 * MvvmCross setup for the Android app. It supplies the view presenter, the debug trace, the
 * view-model assembly, a custom FadeVisibility binding and a short namespace alias for custom
 * controls. Initialize creates the ServiceConnection before anything else, because both the
 * background audio start and CreateApp use it. The audio service is started and bound on a
 * background task while base initialisation continues.
 */
using System.Threading.Tasks;
using Cirrious.MvvmCross.Binding.Bindings.Target.Construction;
using Cirrious.MvvmCross.Droid.Platform;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Views;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Client.Droid.ClientSpecific;
using Nokia.Music.Droid.Backgroundaudio;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.ViewModels;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Droid.Views;

namespace Nokia.Music.Client.Droid
{
    public class Setup : MvxAndroidSetup
    {
        private readonly Context _applicationContext;
        private ServiceConnection _serviceConnection;

        protected override IDictionary<string, string> ViewNamespaceAbbreviations
        {
            get
            {
                var abbreviations = base.ViewNamespaceAbbreviations;
                // Lets layout XML refer to classes in the UIControls namespace through the
                // uicontrols prefix, for example uicontrols.CacheImageView.
                abbreviations["uicontrols"] = "Nokia.Music.Client.Droid.UIControls";
                return abbreviations;
            }
        }

        public Setup(Context applicationContext)
            : base(applicationContext)
        {
            this._applicationContext = applicationContext;
        }

        public override void Initialize()
        {
            this._serviceConnection = new ServiceConnection();

            // Called before base.Initialize, but the start is not awaited, so binding may complete
            // after the app is created.
            this.SetupBackgroundAudioProcess();

            base.Initialize();
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new CustomPresenter();
        }

        protected override IMvxApplication CreateApp()
        {
            Logger.CreateDefaultLogger();
            Logger.Critical(this, "==================== Application starting ====================");

            // The app receives the same ServiceConnection that the background audio binding uses.
            return new AndroidApp(this._applicationContext, this._serviceConnection);
        }

        protected override IMvxTrace CreateDebugTrace()
        {
            return new MvxTraceLogger();
        }

        protected override Assembly[] GetViewModelAssemblies()
        {
            return new[] { typeof(App).Assembly };
        }

        private void SetupBackgroundAudioProcess()
        {
            Task.Run(() =>
            {
                var intent = new Intent();
                intent.SetAction("com.nokia.app.garvato.startup");
                intent.SetClass(this._applicationContext, typeof(BackgroundAudioController));
                this._applicationContext.StartService(intent);

                // The service is started before it is bound, so it keeps running after the binding
                // is released; AutoCreate creates it if it is not already running.
                this._applicationContext.BindService(intent, this._serviceConnection, Bind.AutoCreate);
            });
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Makes FadeVisibility usable as a binding target on any View, with
            // FadeVisibilityBinding applying the value.
            registry.RegisterFactory
            (
                new MvxCustomBindingFactory<View>
                (
                    key: "FadeVisibility",
                    creator: view => new FadeVisibilityBinding(view)
                )
            );

            base.FillTargetFactories(registry);
        }
    }
}
