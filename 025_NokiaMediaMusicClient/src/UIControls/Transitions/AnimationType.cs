namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    public enum AnimationType
    {
        NavigateBackwardIn,
        NavigateBackwardOut,
        NavigateForwardIn,
        NavigateForwardOut
    }
}
