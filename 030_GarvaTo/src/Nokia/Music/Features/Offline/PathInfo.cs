namespace Nokia.Music.Features.Offline
{
    /// <summary>
    /// Final location of an offline file, plus where it is written during download.
    /// </summary>
    public class PathInfo
    {
        public PathInfo(string path, string temporaryPath = null)
        {
            this.Path = path;
            // With no temp path given, the file downloads straight to its final path, and the
            // later move is skipped because both paths match.
            this.TemporaryPath = string.IsNullOrEmpty(temporaryPath) ? path : temporaryPath;
        }

        /// <summary>
        /// Final path to intended resource.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// The path of a temporary location to store the resource during download. File is moved via <see cref="Nokia.Music.Features.ClientSpecific.IFileOperations.MoveFile"/>  
        /// </summary>
        public string TemporaryPath { get; private set; }
    }
}
