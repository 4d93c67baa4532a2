namespace Nokia.Music.Features.SoftwareUpdate
{
    /// <summary>
    /// The data version of the app's files: non-offline data lives in a folder named after it,
    /// so raising the number moves every install to a fresh folder.
    /// </summary>
    public static class DataUpgradeSettings
    {
        private const int CurrentVersionNumber = 1;

        public static string DataVersionFolder
        {
            get { return CurrentVersionNumber.ToString(); }
        }
    }
}
