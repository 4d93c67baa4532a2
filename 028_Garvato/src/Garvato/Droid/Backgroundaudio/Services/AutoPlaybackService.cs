using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Media;
using Android.Media.Browse;
using Android.OS;
using Android.Service.Media;
using Android.Support.V4.Media.Session;
using Android.Util;
using Cirrious.CrossCore;
using Java.Util;
using GarvaTo.Droid.BackgroundAudio.Auto;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.BackgroundAudio.Helpers;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Types;
using Nokia.Music.Private.Types.FTU;
using Nokia.Music.Private.Types.Home;
using Nokia.Music.Private.Types.Views;
using GarvaTo.Strings;
using Nokia.Music;
using Nokia.Music.Types;

namespace GarvaTo.Droid.BackgroundAudio.Services
{
    [Service(Exported = true, Process = "com.garvato.droid.backgroundaudio")]
    [IntentFilter(new[] { "android.media.browse.MediaBrowserService" })]
    public class AutoPlaybackService : MediaBrowserService
    {
        #region Constants
        private const string RootId = "ROOT";
        private const string IdSeparator = "_";
        #endregion

        #region Enum
        public enum MainMenu
        {
            Home, Genres, Themes, Offline
        }
        #endregion

        private IMediaSessionHolder _mediaSessionHolder;
        private IMusicClient _musicClient;
        private ITasteProfile _tasteProfile;
        private IPackageValidator _packageValidator;
        private IAccount _account;
        private IFtuModel _ftuModel;
        private readonly Dictionary<GroupType, IMixGroupsModel> _mixesModels = new Dictionary<GroupType, IMixGroupsModel>();
        private IReadOnlyList<HomeItem> _homeItems;

        private IMediaSessionHolder MediaSessionHolder
        {
            get { return _mediaSessionHolder ?? (_mediaSessionHolder = Mvx.Resolve<IMediaSessionHolder>()); }
        }

        private IMusicClient MusicClient
        {
            get { return _musicClient ?? (_musicClient = Mvx.Resolve<IMusicClient>()); }
        }

        private ITasteProfile TasteProfile
        {
            get { return _tasteProfile ?? (_tasteProfile = Mvx.Resolve<ITasteProfile>()); }
        }

        private IAccount Account
        {
            get { return _account ?? (_account = Mvx.Resolve<IAccount>()); }
        }

        private IFtuModel FtuModel
        {
            get { return _ftuModel ?? (_ftuModel = Mvx.Resolve<IFtuModel>()); }
        }

        private IMixGroupsModel GetMixesModel(GroupType groupType)
        {
            lock (_mixesModels)
            {
                IMixGroupsModel mixesModel = null;
                if (!_mixesModels.TryGetValue(groupType, out mixesModel))
                {
                    mixesModel = Mvx.Resolve<IMixGroupsModel>();
                    mixesModel.GroupType = groupType;
                    mixesModel.NumberOfMixes = 40; // Max supported by Android Auto
                    mixesModel.ShowRecommendedMixes = groupType == GroupType.Genre;
                    _mixesModels[groupType] = mixesModel;
                }

                return mixesModel;
            }
        }

        private IPackageValidator PackageValidator
        {
            get { return _packageValidator ?? (_packageValidator = Mvx.Resolve<IPackageValidator>()); }
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Ensure AudioService singleton has been spun up
            BackgroundSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();

            MediaSessionCompat session = MediaSessionHolder.MediaSession;
            SessionToken = ((Android.Media.Session.MediaSession)session.MediaSession).SessionToken;

            Bundle extras = new Bundle();
            CarHelper.SetSlotReservationFlags(extras, false, true, true);
            session.SetExtras(extras);
        }

        public override void OnTaskRemoved(Android.Content.Intent rootIntent)
        {
            StopSelf();
            base.OnTaskRemoved(rootIntent);
        }

        public override void OnDestroy()
        {
            _mixesModels.Clear();
            base.OnDestroy();
        }

        public override BrowserRoot OnGetRoot(string clientPackageName, int clientUid, Bundle rootHints)
        {
            if (!PackageValidator.IsCallerAllowed(this, clientPackageName, clientUid) || !IsInitialised())
            {
                return null;
            }

            return new BrowserRoot(RootId, null);
        }

        private bool IsInitialised()
        {
            // If Ftu model is not done loading, don't populate menu
            // If Account is not already Logged In or LoggedInAnon, don't populate menu (otherwise Home screen will break w/o profile!)
            return FtuModel.IsInitialised && (Account.AccountState == AccountState.LoggedIn || CanLogAsAnonymous());
        }

        private bool CanLogAsAnonymous()
        {
            return Account.AccountState == AccountState.LoggedOut && FtuModel.SignInExperience == SigninExperienceEnum.LogInAsAnonymous;
        }

        public override async void OnLoadChildren(string parentId, MediaBrowserService.Result result)
        {
            var mediaItems = new ArrayList();
            result.Detach();

            if (RootId.Equals(parentId))
            {
                // Preload HomeItems if we don't have them & user has profile
                if (_homeItems == null && TasteProfile.HasProfile)
                {
                    await GetHomeItems();
                }

                // Build main menu
                mediaItems = BuildMenuLevel(
                    Enum.GetValues(typeof(MainMenu)).OfType<MainMenu>().ToList(),
                    MediaItemFlags.Browsable,
                    item => item.ToString(),
                    item => item.ToString(),
                    item => GetIcon(item).ToString());

                // Add Play me menu item
                if (_homeItems?.FirstOrDefault(item => item.ItemType == HomeItemType.PersonalMix) != null && TasteProfile.HasProfile)
                {
                    var playMeMix = new Mix
                    {
                        Name = Translation.C_PlayMeButton,
                        Seeds = new SeedCollection(new[] { Seed.FromUserId(Account.Id) })
                    };
                    var playMeItem = BuildMediaItem(Guid.NewGuid().ToString("N"), Translation.C_PlayMeButton, Resource.Drawable.auto_mymix_icon.ToString(), extras: playMeMix.ToPlayable().ToString());
                    mediaItems.Add(0, new MediaBrowser.MediaItem(playMeItem, MediaItemFlags.Playable));
                }
            }
            else
            {
                MainMenu mainMenuItem;
                if (Enum.TryParse(parentId, out mainMenuItem))
                {
                    // Generate each menu item
                    switch (mainMenuItem)
                    {
                        case MainMenu.Home:
                            var items = await GetHomeItems();
                            mediaItems = BuildMenuLevel(items, MediaItemFlags.Playable, x => x.Id, x => x.Name, x => x.ThumbnailSet?.Thumb200Uri?.ToString(), x => string.Join(", ", x.FeaturedArtists.Select(a => a.Name)), x => x.Mix?.ToPlayable().ToString());
                            break;
                        case MainMenu.Genres:
                        case MainMenu.Themes:
                            var groupType = mainMenuItem == MainMenu.Genres ? GroupType.Genre : GroupType.Theme;
                            List<MixGroup> mixGroups = await LoadCategories(groupType);
                            mediaItems = BuildMenuLevel(mixGroups, MediaItemFlags.Browsable, item => BuildId(groupType.ToString(), item.Id), item => item.Name);
                            break;
                        case MainMenu.Offline:
                            break;
                    }
                }
                else
                {
                    // We're invoking a specific menu item eg. genres_pop
                    var ids = parentId.Split(new[] { IdSeparator }, StringSplitOptions.RemoveEmptyEntries);
                    GroupType groupType;
                    if (ids.Length == 2 && Enum.TryParse(ids[0], out groupType))
                    {
                        IList<Mix> mixes = LoadMixes(groupType, ids[1]);
                        mediaItems = BuildMenuLevel(mixes, MediaItemFlags.Playable, item => item.Id, item => item.Name, item => item.Thumb200Uri.ToString(), item => string.Join(", ", item.FeaturedArtists.Select(a => a.Name)), item => item.ToPlayable().ToString());
                    }
                }
            }

            result.SendResult(mediaItems);
        }

        private static string BuildId(string parentId, string id)
        {
            return $"{parentId}{IdSeparator}{id}";
        }

        private ArrayList BuildMenuLevel<T>(IList<T> collection,
                                            MediaItemFlags mediaItemType,
                                            Func<T, string> idFunc,
                                            Func<T, string> nameFunc,
                                            Func<T, string> iconFunc = null,
                                            Func<T, string> descriptionFunc = null,
                                            Func<T, string> extrasFunc = null)
        {
            var list = new ArrayList();

            if (collection != null)
            {
                foreach (var collectionItem in collection)
                {
                    var item = BuildMediaItem(idFunc(collectionItem), nameFunc(collectionItem), iconFunc != null ? iconFunc(collectionItem) : string.Empty, descriptionFunc != null ? descriptionFunc(collectionItem) : null, extrasFunc != null ? extrasFunc(collectionItem) : null);
                    list.Add(new MediaBrowser.MediaItem(item, mediaItemType));
                }
            }

            return list;
        }       

        private IList<Mix> LoadMixes(GroupType groupType, string id)
        {
            IMixGroupsModel model = GetMixesModel(groupType);

            if (model.MixGroups != null)
            {
                var group = model.MixGroups.FirstOrDefault(item => item.Id == id);
                if (group != null)
                {
                    return group.Mixes;
                }
            }

            return null;
        }

        private async Task<List<MixGroup>> LoadCategories(GroupType groupType)
        {
            var model = GetMixesModel(groupType);
            if (model.MixGroups == null || model.MixGroups.Count == 0)
            {
                await model.InitialiseAsync();
            }

            return model.MixGroups;
        }

        private async Task<List<HomeItem>> GetHomeItems()
        {
            var response = await MusicClient.GetHomescreenAsync(new HomeRequest());
            if (response.Succeeded && response.Result != null)
            {
                _homeItems = response.Result.Items;

                return _homeItems?.Where(x => x.ItemType != HomeItemType.PersonalMix).ToList();
            }

            return null;
        }

        private MediaDescription BuildMediaItem(string id, string title, string icon, string description = null, string extras = null)
        {
            var mediaDescription = new MediaDescription.Builder();
            mediaDescription.SetMediaId(id);
            mediaDescription.SetTitle(title);
            if (!string.IsNullOrEmpty(icon))
            {
                int resourceId;
                if (int.TryParse(icon, out resourceId))
                {
                    mediaDescription.SetIconBitmap(BitmapFactory.DecodeResource(Resources, resourceId));
                }
                else
                {
                    mediaDescription.SetIconUri(Android.Net.Uri.Parse(icon));
                }
            }
            mediaDescription.SetSubtitle(description);
            if (!string.IsNullOrEmpty(extras))
            {
                var mediaExtras = new Bundle();
                mediaExtras.PutString("extras", extras);
                mediaDescription.SetExtras(mediaExtras);
            }

            return mediaDescription.Build();
        }

        private int GetIcon(MainMenu mainMenuItem)
        {
            switch (mainMenuItem)
            {
                case MainMenu.Home:
                    return Resource.Drawable.auto_home_icon;
                case MainMenu.Genres:
                case MainMenu.Themes:
                    return Resource.Drawable.auto_mixes_icon;
                case MainMenu.Offline:
                    return Resource.Drawable.auto_offline_icon;
            }
            throw new ArgumentOutOfRangeException();
        }
    }
}
