/*
 * Bit flags for creating transforms; each basic member is one distinct bit, so members combine
 * with a bitwise OR.
 */
using System;

namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    [Flags]
    public enum TransformCreationMode
    {
        None = 0,
        Create = 1 << 0,
        AddToGroup = 1 << 1,
        CombineIntoGroup = 1 << 2,
        IgnoreIdentityMatrix = 1 << 3,
        CreateOrAddAndIgnoreMatrix = Create | AddToGroup | IgnoreIdentityMatrix,
        /// <summary>
        /// Default equals CreateOrAddAndIgnoreMatrix: 1 | 2 | 8, which is 11.
        /// </summary>
        Default = Create | AddToGroup | IgnoreIdentityMatrix
    }
}
