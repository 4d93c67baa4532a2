/*
 * A result object holding the update type and the latest version as a string.
 */
namespace Nokia.Music.Features.SoftwareUpdate
{
    public sealed class UpdateResponse
    {
        public UpdateType Type { get; set; }
        public string Version { get; set; }
    }
}
