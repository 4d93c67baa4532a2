/*
 * Contract for refreshing widgets, optionally by id, or resetting them.
 */
using System;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public interface IWidgetUpdater : IDisposable
    {
        void Update(int[] ids = null);
        void Clear();
    }
}
