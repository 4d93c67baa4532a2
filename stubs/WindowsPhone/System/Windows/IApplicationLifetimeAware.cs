// Stand-in for Silverlight's System.Windows.IApplicationLifetimeAware.
namespace System.Windows
{
    public interface IApplicationLifetimeAware
    {
        void Starting();

        void Started();

        void Exiting();

        void Exited();
    }
}
