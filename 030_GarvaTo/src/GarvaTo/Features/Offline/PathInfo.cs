/*
 * Pairs a final path with a temporary path; the temporary path falls back to the final path when
 * null or empty.
 */
namespace GarvaTo.Features.Offline
{
    public class PathInfo
    {
        public PathInfo(string path, string temporaryPath = null)
        {
            Path = path;
            TemporaryPath = string.IsNullOrEmpty(temporaryPath) ? path : temporaryPath;
        }

        public string Path { get; private set; }
        public string TemporaryPath { get; private set; }
    }
}
