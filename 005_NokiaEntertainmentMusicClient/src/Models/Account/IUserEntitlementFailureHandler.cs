using System;
using Windows.UI.ApplicationSettings;
using Nokia.Music.Features.Account;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Strings;
using AccountStateRequirement = Nokia.Music.Features.Account.AccountStateRequirement;

namespace Nokia.Entertainment.Music.Client.Models.Account
{
    internal interface IUserEntitlementFailureHandler
    {
        void EntitlementFailure();
    }
}
