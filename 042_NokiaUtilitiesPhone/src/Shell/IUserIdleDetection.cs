namespace Nokia.Utilities.Phone.Shell
{
    /// <summary>
    /// Whether the phone may lock itself while the user is idle (turned off while downloads run).
    /// </summary>
    public interface IUserIdleDetection
    {
        bool Enabled { get; set; }
    }
}
