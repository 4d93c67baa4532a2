using Nokia.Media.MusicClient.ViewModels;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Resolver for ExceptionLogViewModel (the exceptions log page): builds a new instance on every Get over the
    /// shared exception log's view.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_ExceptionLogViewModel
    {
        public static ExceptionLogViewModel Get(int depth = 0)
        {
            var instance = new ExceptionLogViewModel(Kernel_ExceptionView.Get(depth + 1));
            instance.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            instance.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            instance.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            instance.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            instance.MessageBox = Kernel_MessageBox.Get(depth + 1);
            instance.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            instance.Navigation = Kernel_NavigationModel.Get(depth + 1);
            instance.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            instance.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            instance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            return instance;
        }
    }
}
