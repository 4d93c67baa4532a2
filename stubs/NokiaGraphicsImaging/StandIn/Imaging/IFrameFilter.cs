// Part of the imaging SDK stand-in: a filter's work on a whole image.
using System.Threading.Tasks;

namespace StandIn.Imaging
{
    public interface IFrameFilter
    {
        Task<Frame> ApplyAsync(Frame frame);
    }
}
