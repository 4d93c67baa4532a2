/*
 * Declares a factory whose one method supplies an IAdCache instance.
 */
namespace Nokia.Music.Features.Advertising
{
    public interface IAdCacheFactory
    {
        IAdCache GetCache();
    }
}
