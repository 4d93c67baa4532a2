// Stand-in for the IAgileObject marker the imaging SDK's buffers carry (usable from any thread).
namespace Nokia.Graphics.Imaging
{
    public interface IAgileObject
    {
    }
}
