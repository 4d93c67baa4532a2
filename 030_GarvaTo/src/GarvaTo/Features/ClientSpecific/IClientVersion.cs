/*
 * Returns the client version as a string through a method rather than a property.
 */
namespace GarvaTo.Features.ClientSpecific
{
  public interface IClientVersion
  {
    string GetClientVersion();
  }
}
