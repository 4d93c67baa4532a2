// Stand-in for Windows.ApplicationModel.Background.IBackgroundTrigger (Windows Runtime).
namespace Windows.ApplicationModel.Background
{
    public interface IBackgroundTrigger
    {
    }
}
