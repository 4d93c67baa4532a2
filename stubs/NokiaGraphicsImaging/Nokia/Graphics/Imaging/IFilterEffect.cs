// Stand-in for Nokia.Graphics.Imaging.IFilterEffect (imaging SDK): an effect that runs filters.
namespace Nokia.Graphics.Imaging
{
    public interface IFilterEffect
    {
    }
}
