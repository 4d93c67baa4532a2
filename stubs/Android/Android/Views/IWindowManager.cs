// Stand-in for android.view.WindowManager.
namespace Android.Views
{
    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
    }
}
