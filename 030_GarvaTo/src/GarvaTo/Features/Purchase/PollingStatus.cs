namespace GarvaTo.Features.Purchase
{
    /// <summary>
    /// Whether purchase polling is running.
    /// </summary>
    public enum PollingStatus
    {
        NotRunning,
        Running,
        // Members the callers name that this enum lacked, added after the existing ones.
        Polling = Running
    }
}
