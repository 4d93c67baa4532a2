/*
 * A play session item: untyped metadata plus a source Uri.
 */
using System;

namespace Nokia.Music.Private.Types.Radio
{
    public interface IPlaySessionItem
    {
        object Metadata { get; }
        Uri Source { get; }
    }
}
