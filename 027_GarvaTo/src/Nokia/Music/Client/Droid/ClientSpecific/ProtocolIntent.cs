namespace Nokia.Music.Client.Droid.ClientSpecific
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Nokia.Music.Client.Droid.Extensions;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Navigation;
    using Views;

    using Java.Util.Logging;
    using Cirrious.MvvmCross.Droid.Platform;

    /// <summary>
    /// Receives VIEW intents for links in the garvato scheme, including links opened from a
    /// browser. NoHistory keeps this activity off the back stack.
    /// </summary>
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "garvato")]
    [Activity(NoHistory = true, Theme = "@style/Theme.GarvaTo.Splash")]
    public class ProtocolIntent : ViewBase
    {
        private readonly Lazy<IErrorDisplayer> _dialogViewModel = new Lazy<IErrorDisplayer>(Cirrious.CrossCore.Mvx.Resolve<IErrorDisplayer>);

        private readonly Lazy<IDeepLinkNavigation> _linkHandler = new Lazy<IDeepLinkNavigation>(Cirrious.CrossCore.Mvx.Resolve<IDeepLinkNavigation>);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Zero animations, so the routing activity is not visible as it passes through.
            OverridePendingTransition(0, 0);
            // Ensure that the init constructors are all called. There is a conflict with activities with no UI
            // and framework dependency injection.
            Logger.AnonymousLogger.Info("Ensuring init happens.");
            // The activity can be started directly by a link, so the framework is set up here
            // before anything is resolved from the container.
            var singleton = MvxAndroidSetupSingleton.EnsureSingletonAvailable(this.ApplicationContext);
            singleton.EnsureInitialized();

            Logger.AnonymousLogger.Info("Init should have happened.");
            this.DataContext = Cirrious.CrossCore.Mvx.IocConstruct<ProtocolIntentViewModel>();
            // Error dialogs need an Android context, so this activity is set on the lazily
            // resolved displayer.
            this._dialogViewModel.Value.Context = this;

            base.OnCreate(savedInstanceState);

            Android.Net.Uri uri = this.Intent.Data;
            
            // Runs without awaiting, so OnCreate returns at once. A null Data on the intent is not
            // handled here.
            this._linkHandler.Value.HandleUriAsync(uri.ToNativeUri());
        }
    }
}
