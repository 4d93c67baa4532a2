/*
 * Update checker: Configure takes an optional UTC first-use time and the client version, and
 * CheckUpdateAsync starts an asynchronous check.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.SoftwareUpdate
{
    public enum UpdateType
    {
        None,
        Optional,
        Mandatory,
        /// <summary>
        /// Forced is an alias with the same value as Mandatory, so the two compare equal.
        /// </summary>
        Forced = Mandatory,
    }

    public interface IUpdateEngine
    {
        event Action<UpdateResponse> UpdateAvailable;
        void Configure(DateTime? firstTimeUseTimestampInUtc, string currentClientVersion);
        Task CheckUpdateAsync();
        bool IsInitialised { get; }
    }
}
