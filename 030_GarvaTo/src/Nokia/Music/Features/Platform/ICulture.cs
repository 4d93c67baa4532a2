using System;

namespace Nokia.Music.Features.Platform
{
    public interface ICulture
    {
        /// <summary>
        /// Gets the territory
        /// </summary>
        string Territory { get; }

        /// <summary>
        /// Gets the language
        /// </summary>
        string Language { get; }

        /// <summary>
        /// Raised when Territory changes, so content for that territory can be reloaded.
        /// </summary>
        event Action UserTerritoryChanged;
    }
}
