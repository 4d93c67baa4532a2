/*
 * Empty HomeItem subtype that the home screen model inserts as a loading marker while a refresh is
 * outstanding.
 */
using Nokia.Music.Private.Types.Home;

namespace GarvaTo.Features.Home
{
    public class HomeItemLoadingPlaceholder : HomeItem
    {
    }
}
