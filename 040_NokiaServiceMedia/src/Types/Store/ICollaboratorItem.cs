namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// A person credited on a product, with the part they played.
    /// </summary>
    public interface ICollaboratorItem
    {
        string Name { get; set; }

        Role Role { get; set; }
    }
}
