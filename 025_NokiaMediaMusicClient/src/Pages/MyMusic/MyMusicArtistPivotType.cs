namespace Nokia.Media.MusicClient.Pages.MyMusic
{
    /// <summary>
    /// The artist page's pivot items, in their order on the page.
    /// </summary>
    public enum MyMusicArtistPivotType
    {
        Albums = 0,
        Songs = 1,
        About = 2
    }
}
