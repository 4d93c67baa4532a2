namespace GarvaTo.Features.Purchase
{
    /// <summary>
    /// Whether purchase polling is running.
    /// </summary>
    public enum PollingStatus
    {
        NotRunning,
        Running
    }
}
