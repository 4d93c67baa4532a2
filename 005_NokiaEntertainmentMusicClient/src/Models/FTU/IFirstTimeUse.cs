using System;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.FTU
{
    internal interface IFirstTimeUse : System.ComponentModel.INotifyPropertyChanged
    {
        bool IsFirstTimeUse { get; }
        DateTime? FirstTimeUseTimestamp { get; }
        void DisableIsFirstTimeUse();
    }
}
