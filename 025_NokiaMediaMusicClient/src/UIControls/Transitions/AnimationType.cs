namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    public enum AnimationType
    {
        NavigateBackwardIn,
        NavigateBackwardOut,
        NavigateForwardIn,
        NavigateForwardOut,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        None
    }
}
