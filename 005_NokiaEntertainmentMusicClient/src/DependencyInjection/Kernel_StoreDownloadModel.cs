/*
 * Creates the shared StoreDownloadModel the first time it is asked for, with the dispatcher in its
 * constructor. It then sets seven services: dialogs, launcher, toast notification, analytics,
 * library population, exception logging and background transfer.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Store;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_StoreDownloadModel
    {
        private static IStoreDownloadModel _StoreDownloadModel;

        internal static IStoreDownloadModel Get()
        {
            if (_StoreDownloadModel != null)
            {
                return _StoreDownloadModel;
            }

            var newStoreDownloadModel = new StoreDownloadModel(Kernel_Dispatcher.Get());

            // The model is cached before wiring. Kernel_StoreDownloadStaticNotification, and any
            // dependency that comes back here during wiring, therefore receive this instance.
            _StoreDownloadModel = newStoreDownloadModel;
            
            newStoreDownloadModel.MessageDialog = Kernel_MessageDialog.Get();
            newStoreDownloadModel.Launcher = Kernel_Launcher.Get();
            newStoreDownloadModel.ToastNotification = Kernel_ToastNotification.Get();
            newStoreDownloadModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
            // Library population is the shared instance built over the My Music database context
            // and population lock. The store model is handed the same population object as the My
            // Music view model.
            newStoreDownloadModel.MyMusicLibraryPopulation = Kernel_MyMusicLibraryPopulation.Get();
            // The exception log is taken from Kernel_ExceptionLogger, the kernel that also
            // supplies the dispatcher's ErrorLoggingService.
            newStoreDownloadModel.ExceptionLog = Kernel_ExceptionLogger.Get();
            newStoreDownloadModel.BackgroundTransferAgent = Kernel_BackgroundTransferAgent.Get();


            return _StoreDownloadModel;
        }
        
        internal static void Clear()
        {
            _StoreDownloadModel = null;
        }

        internal static void Rebind(IStoreDownloadModel value)
        {
            _StoreDownloadModel = value;
        }


    }
}
