namespace Nokia.Entertainment.Music.Client.Views.MyMusic
{
    using ViewModels.MyMusic;

    /// <summary>
    /// Defines the base view type of the MyMusic page
    /// </summary>
    internal abstract class MyMusicViewTypeDef : MusicPageBase<MyMusicViewModel>
    {
    }
}
