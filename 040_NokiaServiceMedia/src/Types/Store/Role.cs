namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// The part a person played in making a product.
    /// </summary>
    public enum Role
    {
        Actor,
        Lyricist,
        Singer,
        MovieDirector,
        MovieProducer,
        MusicDirector,
    }
}
