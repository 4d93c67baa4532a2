using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using PlayerModel = Nokia.Entertainment.Music.Client.Models.Player.PlayerModel;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the one PlayerModel behind both IPlayer and ICommonPlayer.
    /// </summary>
    [CoverageExclude]
    internal static class Concrete_PlayerModel
    {
        private static PlayerModel _PlayerModel;

        internal static PlayerModel Get()
        {
            if (_PlayerModel != null)
            {
                return _PlayerModel;
            }

            // The dispatcher goes to the constructor and everything else is set by the
            // initializer, in the order listed.
            // Cached before its properties are wired, as the kernel's other bindings are: the
            // net promoter trigger manager wired below needs the player and gets this instance.
            var fresh = new PlayerModel(Kernel_Dispatcher.Get());
            _PlayerModel = fresh;
            fresh.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
            fresh.SkipManager = Kernel_SkipManager.Get();
            fresh.ExceptionLog = Kernel_ExceptionLogger.Get();
            fresh.ToastNotification = Kernel_ToastNotification.Get();
            fresh.ThumbsControlModel = Kernel_ThumbsControlModel.Get();
            fresh.MessageDialog = Kernel_MessageDialog.Get();
            fresh.UserEntitlements = Kernel_UserEntitlements.Get();
            fresh.PlayTo = Kernel_PlayTo.Get();
            fresh.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
            fresh.MusicAnalytics = Kernel_MusicAnalytics.Get();
            fresh.OfflineFileStore = Kernel_OfflineFileStore.Get();
            fresh.AudioQualityManager = Kernel_AudioQualityManager.Get();
            fresh.MyMusicQueue = Kernel_MyMusicQueue.Get();
            fresh.MediaControlProxy = Kernel_MediaControlProxy.Get();
            fresh.NetPromoterTriggerManager = Kernel_NetPromoterTriggerManager.Get();
            fresh.Launcher = Kernel_Launcher.Get();
            fresh.Account = Kernel_Account.Get();

            // The field is only set after every dependency has resolved. A binding that reads the
            // player while this chain is still resolving sees the field still null.
            return _PlayerModel;
        }

        internal static void Clear()
        {
            // IPlayer and ICommonPlayer keep their cached reference, so clear them too to get a
            // new player.
            _PlayerModel = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="PlayerModel"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="PlayerModel"/></param>
        internal static void Rebind(PlayerModel value)
        {
            _PlayerModel = value;
        }
    }

    /// <summary>
    /// IPlayer view of the shared PlayerModel.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_Player
    {
        private static IPlayer _Player;

        internal static IPlayer Get()
        {
            if (_Player != null)
            {
                return _Player;
            }

            // Goes through the concrete holder, so IPlayer and ICommonPlayer start out pointing at
            // the same player.
            var concrete_PlayerModel = Concrete_PlayerModel.Get();
            return _Player = concrete_PlayerModel;
        }

        internal static void Clear()
        {
            _Player = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IPlayer"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IPlayer"/></param>
        internal static void Rebind(IPlayer value)
        {
            _Player = value;
        }
    }

    /// <summary>
    /// ICommonPlayer view of the same PlayerModel that IPlayer uses.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_CommonPlayer
    {
        private static ICommonPlayer _CommonPlayer;

        internal static ICommonPlayer Get()
        {
            if (_CommonPlayer != null)
            {
                return _CommonPlayer;
            }

            // A Rebind of IPlayer does not change this binding, which still reads the concrete
            // holder.
            var concrete_PlayerModel = Concrete_PlayerModel.Get();
            return _CommonPlayer = concrete_PlayerModel;
        }

        internal static void Clear()
        {
            _CommonPlayer = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="ICommonPlayer"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="ICommonPlayer"/></param>
        internal static void Rebind(ICommonPlayer value)
        {
            _CommonPlayer = value;
        }
    }
}
