using Nokia.Music.Features.Protocol;
using System;

namespace Nokia.Music.Navigation
{
    /// <summary>
    /// Factory class for creating the correct DeepLink action for a given RedirectType enum.
    /// Uses MvvmCross <code>IoC.Container</code> to construct the appropriate action.
    /// </summary>
    public class DeepLinkActionFactory : IDeepLinkActionFactory
    {
        /// <summary>
        /// Factory for <code>IDeepLinkAction</code>. Uses service locator so an explicit factory pattern isn't required.
        /// </summary>
        /// <param name="actionType">Type of deep link action to create.</param>
        public IDeepLinkAction CreateAction(RedirectType? actionType)
        {
            // Null, and any type not listed below, fall back to NavigateHome, so this never
            // returns null.
            if (!actionType.HasValue)
            {
                return new NavigateHome();
            }

            switch (actionType.Value)
            {
                // Listed actions are constructed through the MvvmCross IoC container, which
                // supplies their constructor dependencies. NavigateHome is created directly.
                case RedirectType.PlayMe:
                    return Cirrious.CrossCore.Mvx.IocConstruct<PlayMeAction>();

                case RedirectType.PlayMix:
                    return Cirrious.CrossCore.Mvx.IocConstruct<PlayMixAction>();
                
                case RedirectType.PlayArtistMix:
                    return Cirrious.CrossCore.Mvx.IocConstruct<PlayArtistMixAction>();

                case RedirectType.PlaySharedMix:
                    return Cirrious.CrossCore.Mvx.IocConstruct<PlaySharedMixAction>();

                case RedirectType.ShowMixes:
                    return Cirrious.CrossCore.Mvx.IocConstruct<ShowMixesAction>();

                default:
                    return new NavigateHome();
            }
        }
    }
}
