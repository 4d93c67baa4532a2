/*
 * Event payload carrying one value of type T and a flag marking whether it comes from restoring
 * state; both are set only by the constructor.
 */
using System;

namespace GarvaTo.Features.Playback
{
    public class MediaPlayerEventArgs<T> : EventArgs
    {
        public bool IsRestoring { get; private set; }
        public T Data { get; private set; }

        public MediaPlayerEventArgs(T data, bool isRestoring = false)
        {
            Data = data;
            IsRestoring = isRestoring;
        }
    }
}
