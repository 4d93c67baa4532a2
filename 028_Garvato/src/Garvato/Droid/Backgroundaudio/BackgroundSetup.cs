/*
 * Configures the background process's IoC container from the service's application context. One
 * MethodDispatcher, with every dispatch flag on, is registered as both the main and the background
 * dispatcher, and the service-request and collection singletons are bound to the service.
 * AndroidPlaybackService.OnCreate calls this before resolving any dependency.
 */
using GarvaTo.Droid.Services;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Utilities;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// Sets up application services
    /// </summary>
    public static class BackgroundSetup
    {
        public static void Setup(AndroidPlaybackService service)
        {
            var androidSetup = new AndroidSetup(service.ApplicationContext);
            androidSetup.Setup();

            var methodDispatcher = new MethodDispatcher
            {
                DispatchAllMethods = true,
                DispatchTaskMethods = true,
                DispatchVoidMethods = true
            };

            androidSetup.RegisterInstance<IMainMethodDispatcher>(methodDispatcher);
            androidSetup.RegisterInstance<IBackgroundMethodDispatcher>(methodDispatcher);

            androidSetup.Container.RegisterSingleton<IServiceRequester>(() => new AndroidServiceRequester(service.ApplicationContext));

            androidSetup.Container.RegisterSingleton<ICollectionService>(() => new AndroidBackgroundCollectionService(service, service.ApplicationContext));
        }
	}
}
