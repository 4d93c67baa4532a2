using System;
namespace Nokia.Music.Types
{
    /// <summary>
    /// Defines OpenID scopes
    /// </summary>
    [Flags]
    public enum Scope : long
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Grant read only access to the user’s play history
        /// </summary>
        ReadUserPlayHistory = 1 << 0,

        /// <summary>
        /// Grant read only access to the user’s subscription details.
        /// </summary>
        ReadUserSubscriptions = 1 << 1,

        /// <summary>
        /// The user has given the consent to share data.
        /// </summary>
        UsageData = 1 << 15,

        /// <summary>
        /// Grant read access to the user account and all associated input, to allow the inference and construction of mixes.
        /// </summary>
        PlayMix = 1 << 16,

        /// <summary>
        /// Grant read only access to the user’s taste profile
        /// </summary>
        ReadUserTasteProfile = 1 << 17,

        /// <summary>
        /// Grant write access to the user’s playback history.
        /// </summary>
        WriteUserHistory = 1 << 18,

        /// <summary>
        /// Grant write access to the user’s location data.
        /// </summary>
        WriteLocation = 1 << 19,

        /// <summary>
        /// Grant write access to the user’s taste profile
        /// </summary>
        WriteUserTasteProfile = 1 << 20,

        /// <summary>
        /// Grant permission to receive notifications
        /// </summary>
        ReceiveNotifications = 1 << 21,

        /// <summary>
        /// Grant permission to download unlimited music
        /// </summary>
        DownloadUnlimitedMusic = 1 << 22,
        // Members the callers name that this enum lacked, added after the existing ones.
        ClientServerToken = 1 << 23,
        AllAnonScopes = UsageData | PlayMix | ReadUserTasteProfile | WriteUserHistory | WriteLocation | WriteUserTasteProfile | ReceiveNotifications
    }
}
