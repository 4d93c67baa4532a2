/*
 * Contract for obtaining the advert service instance used by callers.
 */
namespace GarvaTo.Features.Advertising
{
    public interface IAdvertServiceFactory
    {
        IAdvertService GetAdService();
    }
}
