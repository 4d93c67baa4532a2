// Stand-in for Silverlight's System.Windows.Automation.Provider.IInvokeProvider.
namespace System.Windows.Automation.Provider
{
    public interface IInvokeProvider
    {
        void Invoke();
    }
}
