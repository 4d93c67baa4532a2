/*
 * Supplies the advert service used to fetch adverts.
 */
namespace Nokia.Music.Features.Advertising
{
    public interface IAdvertServiceFactory
    {
        IAdvertService GetAdService();
    }
}
