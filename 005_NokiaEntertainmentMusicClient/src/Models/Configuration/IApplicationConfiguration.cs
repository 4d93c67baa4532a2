using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Cryptography;
using Nokia.Entertainment.Music.Client.Models.FileIO;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Music;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using IDeviceIdentifier = Nokia.Entertainment.Music.Client.Models.Application.IDeviceIdentifier;

namespace Nokia.Entertainment.Music.Client.Models.Configuration
{
    internal interface IApplicationConfiguration : IInitialisable
    {
        event Action ConfigurationFetched;
        int TrackTimeToLiveInHours { get; }
        PremiumOfferings Offerings { get; }
        MusicClientConfiguration ClientConfiguration { get; }
        IList<Mix> DefaultFeaturedStations { get; }
    }
}
