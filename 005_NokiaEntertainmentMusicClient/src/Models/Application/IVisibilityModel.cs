using System;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    /// <summary>
    /// Whether the app's window is on screen; VisibilityChanged(isVisible) when that changes.
    /// </summary>
    internal interface IVisibilityModel
    {
        bool IsCurrentlyVisible { get; }

        event Action<bool> VisibilityChanged;

        /// <summary>
        /// Starts following the current window; called once the root frame exists.
        /// </summary>
        void Initialise();
    }
}
