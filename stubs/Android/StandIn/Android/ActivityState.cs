// Stand-in support: an activity's life-cycle state.
namespace StandIn.Android
{
    public enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }
}
