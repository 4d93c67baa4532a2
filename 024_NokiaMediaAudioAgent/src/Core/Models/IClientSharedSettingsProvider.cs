namespace Nokia.Media.AudioAgent.Core.Models
{
    using System;

    /// <summary>
    /// Owns one shared settings object; call Initialize before GetAndUpdate.
    /// </summary>
    public interface IClientSharedSettingsProvider
    {
        /// <summary>
        /// Gets the singular ClientSharedSettings object - must be called before Initialize
        /// </summary>
        /// <returns>Instance of ClientSharedSettings</returns>
        ClientSharedSettings Get();

        /// <summary>
        /// Gets the Singular Settings object and updates them with the specified
        /// changes
        /// </summary>
        /// <param name="updateClientSharedSettings">The update.</param>
        void GetAndUpdate(Action<ClientSharedSettings> updateClientSharedSettings);

        /// <summary>
        /// Loads client settings from db and provides for the update of any previously unseen properties
        /// </summary>
        void Initialize(Action<ClientSharedSettings> updateClientSharedSettings);
    }
}
