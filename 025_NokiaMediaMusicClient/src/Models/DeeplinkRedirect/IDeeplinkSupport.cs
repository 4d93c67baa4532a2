/*
 * Reports whether a launch URI is a deep link the app supports.
 */
using System;

namespace Nokia.Media.MusicClient.Models.DeeplinkRedirect
{
    public interface IDeeplinkSupport
    {
        bool IsSupportedDeeplink(Uri uri);
    }
}
