namespace GarvaTo
{
    /// <summary>
    /// Marks the placeholder row an endlessly scrolling list shows while its next page loads; the
    /// list removes it when the page arrives.
    /// </summary>
    public interface IEndlessScrollLoadingItem
    {
    }
}
