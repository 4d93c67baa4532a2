namespace Nokia.Utilities.Culture
{
    using System;

    /// <summary>
    /// Application culture information.
    /// </summary>
    /// <remarks>
    /// This object does not perform any form of adaption,
    /// consumers of this object are expected to adapt accordingly.
    /// Consumers of this object should use the <see cref="CultureChanged"/>
    /// event to adapt as needed.
    /// </remarks>
    public interface IApplicationCulture
    {
        /// <summary>
        /// Event signaling that culture data has changed.
        /// </summary>
        event EventHandler CultureChanged;

        /// <summary>
        /// Gets the language string.
        /// </summary>
        /// <example>"en"</example>
        string Language { get; }

        /// <summary>
        /// Gets the territory string.
        /// </summary>
        /// <example>"US"</example>
        string Territory { get; }
    }
}
