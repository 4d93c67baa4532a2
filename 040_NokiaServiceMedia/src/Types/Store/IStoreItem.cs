namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// An item shown in the store.
    /// </summary>
    public interface IStoreItem
    {
        string Artwork100x100 { get; set; }

        string Artwork120x120 { get; set; }

        string Id { get; set; }

        DataFillLevel LoadType { get; }

        string Name { get; set; }

        SearchDefinition ToSearchDefinition();
    }
}
