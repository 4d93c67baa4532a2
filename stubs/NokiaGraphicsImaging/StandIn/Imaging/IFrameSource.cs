// Part of the imaging SDK stand-in: what every stand-in image source renders to.
using System.Threading.Tasks;

namespace StandIn.Imaging
{
    public interface IFrameSource
    {
        Task<Frame> RenderFrameAsync();
    }
}
