/*
 * Finds the ApplicationDispatcherService registered among the application's lifetime objects,
 * gives it the kernel's exception log and returns it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using System;
    using System.Linq;
    using Nokia.Utilities.Phone.Application;

    [CoverageExcludeAttribute]
    public sealed class ApplicationDispatcherProvider
    {
        public ApplicationDispatcherService Create()
        {
            // Only the first matching lifetime object is used. When none is registered, the
            // as-cast yields null and the throw below is reached.
            var service =
                System.Windows.Application.Current.ApplicationLifetimeObjects
                    .Cast<object>()
                    .Where(application => application is ApplicationDispatcherService)
                    .FirstOrDefault() as ApplicationDispatcherService;
            if (service != null)
            {
                service.ExceptionLog = Kernel_ExceptionLog.Get();
                return service;
            }

            throw new InvalidOperationException("Application Dispatcher must be registered as an extension service for this application.");
        }
    }
}
