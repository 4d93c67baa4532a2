/*
 * Exposes one read-only flag that says whether unlimited on-demand use is allowed.
 */
using GarvaTo.Features.Environment;
using System.Net.Http.Headers;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities;

namespace GarvaTo.Features.Cloud
{
    public interface IOnDemandConfiguration
    {
    #region Properties

        bool IsUnlimitedOnDemandAllowed { get; }

    #endregion
    }
}
