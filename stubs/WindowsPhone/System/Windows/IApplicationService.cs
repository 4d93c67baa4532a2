// Stand-in for Silverlight's System.Windows.IApplicationService.
namespace System.Windows
{
    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);

        void StopService();
    }
}
