/*
 * Holds the update type and version string that UpdateEngine reports.
 */
namespace GarvaTo.Features.SoftwareUpdate
{
    public sealed class UpdateResponse
    {
        public UpdateType Type { get; set; }

        public string Version { get; set; }
    }
}
