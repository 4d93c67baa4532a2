using GarvaTo.Features;

namespace GarvaTo
{
    /// <summary>
    /// Loading Item as shown in garvato application - only used on the UI.
    /// </summary>
    public class LoadingArtistItemsResult : ProductWrapper, IEndlessScrollLoadingItem
    {
        /// <summary>
        /// Wraps no product, so it serves only as the placeholder row at the end of an
        /// endless-scroll list.
        /// </summary>
        public LoadingArtistItemsResult(IDispatcher dispatcher)
            : base(null, null, dispatcher)
        {
        }
    }
}
