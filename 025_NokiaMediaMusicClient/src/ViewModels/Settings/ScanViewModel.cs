/*
 * Supplies the address of the computer scanner page for the current application culture.
 */
namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    public sealed class ScanViewModel : MusicViewModelBase
    {
        public string ComputerScannerUri
        {
            get
            {
                // The territory fills the first path segment and the language fills the second.
                return string.Format("http://www.musicservice.example/{0}/{1}/scanner", 
                                     ApplicationCulture.Territory, 
                                     ApplicationCulture.Language);
            }
        }
    }
}
