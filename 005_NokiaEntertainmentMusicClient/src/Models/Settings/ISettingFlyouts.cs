/*
 * Shows or hides settings flyouts.
 */
using System;
using System.Runtime.CompilerServices;

namespace Nokia.Entertainment.Music.Client.Models.Settings
{
    public interface ISettingFlyouts
    {
        /// <summary>
        /// CallerMemberName makes the compiler fill callerMethod with the calling member's name
        /// when it is left out, so callers pass only the flag and the caller type.
        /// </summary>
        void ShowNokiaMusicPlusFlyout(
            bool callInitiatedByUser, 
            Type callerType, 
            [CallerMemberName] string callerMethod = null);

        void HideNokiaMusicPlusFlyout();

        void ShowAboutFlyout();

        void ShowOptionsFlyout();

        void ShowFeedbackFlyout();

        void ShowLicenceFlyout();
    }
}
