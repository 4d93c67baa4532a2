/*
 * Maps a deep-link redirect type to the action that carries it out. Most actions are built through
 * the MvvmCross IoC container so that their constructor dependencies are supplied. A missing or
 * unlisted type falls back to navigating to the main container screen.
 */
using Cirrious.CrossCore;
using GarvaTo.Features.Protocol;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.FTU;
using GarvaTo.ViewModels.Payments;
using GarvaTo.ViewModels.Player;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.Navigation
{
    public class DeepLinkActionFactory : IDeepLinkActionFactory
    {
        public IDeepLinkAction CreateAction(RedirectType? actionType)
        {
            // A null type has no case to match, so it goes straight to the main screen; this
            // action is created with new rather than through the container.
            if(actionType == null)
            {
                return new NavigationAction<MainContainerViewModel>();
            }

            switch (actionType)
            {
                // Play and playlist redirects get their own action classes, while screen-only
                // redirects reuse the generic navigation action with the target view model as its
                // type argument.
                case RedirectType.PlayMe:
                    return Mvx.IocConstruct<PlayMeAction>();
                case RedirectType.PlayMix:
                    return Mvx.IocConstruct<PlayMixAction>();
                case RedirectType.PlayArtistMix:
                    return Mvx.IocConstruct<PlayArtistMixAction>();
                case RedirectType.PlaySharedMix:
                    return Mvx.IocConstruct<PlaySharedMixAction>();
                case RedirectType.MixesByGenreList:
                    return Mvx.IocConstruct<NavigationAction<GenresViewModel>>();
				case RedirectType.MixesByThemeList:
					return Mvx.IocConstruct<NavigationAction<ThemesViewModel>>();
                case RedirectType.Player:
                    return Mvx.IocConstruct<NavigationAction<PlayerViewModel>>();
                case RedirectType.Main:
                    return Mvx.IocConstruct<NavigationAction<MainContainerViewModel>>();
                case RedirectType.Payment:
                    return Mvx.IocConstruct<NavigationAction<SubscriptionsViewModel>>();
                case RedirectType.FtuGenres:
                    return Mvx.IocConstruct<NavigationAction<GenreSelectionViewModel>>();
                case RedirectType.PlayPlaylist:
                    return Mvx.IocConstruct<PlayPlaylistAction>();
                case RedirectType.ShowPlaylist:
                    return Mvx.IocConstruct<ShowPlaylistAction>();
                // Any other redirect type lands on the main screen instead of failing.
                default:
                    return new NavigationAction<MainContainerViewModel>();
            }
        }
    }
}
