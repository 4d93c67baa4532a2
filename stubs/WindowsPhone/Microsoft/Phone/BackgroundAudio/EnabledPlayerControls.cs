// Stand-in for Microsoft.Phone.BackgroundAudio.EnabledPlayerControls (the controls the phone's volume control offers).
using System;

namespace Microsoft.Phone.BackgroundAudio
{
    [Flags]
    public enum EnabledPlayerControls : long
    {
        None = 0,
        SkipNext = 1,
        SkipPrevious = 2,
        FastForward = 4,
        Rewind = 8,
        Pause = 16,
        All = 31
    }
}
