// Stand-in for Nokia.Graphics.Imaging.IEditingSession (imaging SDK): an image being edited with filters.
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public interface IEditingSession
    {
        void AddFilter(IFilter filter);

        IAsyncAction RenderToBitmapAsync(Bitmap bitmap, OutputOption outputOption);
    }
}
