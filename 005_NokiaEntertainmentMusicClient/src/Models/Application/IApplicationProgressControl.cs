namespace Nokia.Entertainment.Music.Client.Models.Application
{
    /// <summary>
    /// The progress indicator of the root frame: busy while any progress token is open.
    /// </summary>
    public interface IApplicationProgressControl
    {
        bool IsBusy { get; set; }
    }
}
