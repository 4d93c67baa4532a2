/*
 * Exposes one read-only flag about the screen, IsMonitor.
 */
namespace GarvaTo.Features.ClientSpecific
{
  public interface IScreen
  {
    bool IsMonitor { get; }
  }
}
