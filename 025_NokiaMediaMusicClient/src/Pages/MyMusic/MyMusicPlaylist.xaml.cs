/*
 * Page class whose only own code loads its markup layout through InitializeComponent.
 */
namespace Nokia.Media.MusicClient.Pages.MyMusic
{
    [CoverageExclude]
    public partial class MyMusicPlaylist : MyMusicPlaylistCore
    {
        public MyMusicPlaylist()
        {
            this.InitializeComponent();
        }
    }
}
