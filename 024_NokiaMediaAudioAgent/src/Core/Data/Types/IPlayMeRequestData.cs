namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// The stored request of a PlayMe (taste profile) radio; it has no seed of its own.
    /// </summary>
    public interface IPlayMeRequestData : IRadioRequestData
    {
    }
}
