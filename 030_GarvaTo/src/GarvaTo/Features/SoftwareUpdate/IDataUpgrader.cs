using GarvaTo.Features.Utilities;

namespace GarvaTo.Features.SoftwareUpdate
{
    /// <summary>
    /// Upgrades stored data to the current data version once, when initialised.
    /// </summary>
    public interface IDataUpgrader : IInitialisable
    {
    }
}
