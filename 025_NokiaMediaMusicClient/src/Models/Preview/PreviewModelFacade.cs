/*
 * Chooses between a background and a foreground preview model and forwards playback calls to
 * whichever one is current. The choice is made lazily in the PreviewModel getter through
 * ResolvePreviewModel and cached in _previewModel. The cached model's PropertyChanged events are
 * re-raised as this object's own. A change of device configuration, sign-in state or store drops
 * the cache, so the next call resolves again. DeviceEntitlements, SignInManager and StoreSettings
 * must each be injected exactly once, because their setters hook those change events.
 */
using System;
using System.Collections.Generic;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Device;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Service.Media.Types.Store;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.Models.Preview
{
    public class PreviewModelFacade : PropertyChangedRaisingBase, IPreviewModelFacade
    {
        private IDeviceEntitlements _deviceEntitlements;
        /// <summary>
        /// Cached current model; null until first resolved and after ClearPreviewModel.
        /// </summary>
        private IPreviewModel _previewModel;
        private ISignInManager _signInManager;
        private IStoreSettings _storeSettings;

        [Inject]
        public IBackgroundPreviewModel BackgroundPreviewModel { private get; set; }

        [Inject]
        public IDeviceEntitlements DeviceEntitlements 
        {
            private get { return _deviceEntitlements; }
            // Rejects null and any second assignment, throwing InvalidOperationException, so the
            // change handler is subscribed exactly once.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                else if (_deviceEntitlements != null)
                {
                    throw new InvalidOperationException("DeviceEntitlements should only be assigned once via property injection");
                }

                _deviceEntitlements = value;
                _deviceEntitlements.DeviceConfigurationChanged += OnDeviceConfigurationChanged;
            }
        }

        [Inject]
        public IForegroundPreviewModel ForegroundPreviewModel { private get; set; }

        [Inject]
        public ISignInManager SignInManager 
        {
            private get { return _signInManager; }
            // Same single-assignment rule as DeviceEntitlements, here guarding the sign-in
            // handler.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                else if (_signInManager != null)
                {
                    throw new InvalidOperationException("SignInManager should only be assigned once via property injection");
                }

                _signInManager = value;
                _signInManager.SigninStateChanged += OnSigninStateChanged;
            }
        }

        [Inject]
        public IStoreSettings StoreSettings
        {
            private get { return _storeSettings; }
            // Same single-assignment rule, guarding the store-change handler.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                else if (_storeSettings != null)
                {
                    throw new InvalidOperationException("StoreSettings should only be assigned once via property injection");
                }

                _storeSettings = value;
                _storeSettings.StoreChanged += OnStoreChanged;
            }
        }

        public StoreProductDrilldownEntry ActiveEntry
        {
            // Reads the cached field rather than PreviewModel, so querying never triggers
            // resolution. It returns null before the first playback call or after the cache is
            // cleared.
            get { return _previewModel != null ? _previewModel.ActiveEntry : null; }
        }

        public bool IsCollectionPlaying
        {
            // Same cache-only read as ActiveEntry; false when no model is cached.
            get { return _previewModel != null && _previewModel.IsCollectionPlaying; }
        }

        public bool IsPreviewEnabled
        {
            // Goes through the PreviewModel getter, so reading this resolves and subscribes a
            // model if none is cached.
            get { return PreviewModel == null || PreviewModel.IsPreviewEnabled; }
        }

        public Media.IMediaElement MediaElement 
        {
            set
            {
                // Always goes to the foreground model, even while the background model is current.
                ForegroundPreviewModel.MediaElement = value;
            }
        }

        public bool RequiresSignin
        {
            // Uses the same streaming flag that ResolvePreviewModel and UpdateProductStatus test.
            get { return _storeSettings.FeatureConfiguration.IsUnlimitedStreamingEnabled; }
        }

        private IPreviewModel PreviewModel
        {
            get
            {
                // The first access resolves and subscribes; later accesses reuse the model until a
                // change event clears it.
                if (_previewModel == null)
                {
                    _previewModel = ResolvePreviewModel();
                    _previewModel.PropertyChanged += PreviewModelPropertyChanged;
                }

                return _previewModel;
            }
        }

        public void NavigatedFrom()
        {
            BackgroundPreviewModel.NavigatedFrom();
        }

        public void NavigatedTo()
        {
            BackgroundPreviewModel.NavigatedTo();
        }

        public void PlayClip(StoreProductDrilldownEntry entryToPlay, ProductType parentProductType, IList<StoreProductDrilldownEntry> albumEntries)
        {
            // The background model receives the parent product type and album list; the foreground
            // model only gets the entry.
            IBackgroundPreviewModel backgroundPreviewModel = PreviewModel as IBackgroundPreviewModel;
            if (backgroundPreviewModel != null)
            {
                backgroundPreviewModel.PlayClip(entryToPlay, parentProductType, albumEntries);
            }
            else
            {
                IForegroundPreviewModel foregroundPreviewModel = PreviewModel as IForegroundPreviewModel;
                if (foregroundPreviewModel != null)
                {
                    foregroundPreviewModel.PlayClip(entryToPlay);
                }
            }
        }

        public void PlayClips(IList<StoreProductDrilldownEntry> storeProducts, ProductType parentProductType)
        {
            IBackgroundPreviewModel backgroundPreviewModel = PreviewModel as IBackgroundPreviewModel;
            if (backgroundPreviewModel != null)
            {
                // Background playback is called directly on the current thread.
                backgroundPreviewModel.PlayClips(storeProducts, parentProductType);
            }
            else
            {
                IForegroundPreviewModel foregroundPreviewModel = PreviewModel as IForegroundPreviewModel;
                if (foregroundPreviewModel != null)
                {
                    // foreground preview playback must occur from the UI thread.
                    ApplicationDispatcher.UiDispatch(() => foregroundPreviewModel.PlayClips(storeProducts));
                }
            }
        }

        public void Stop()
        {
            // Stops both models whichever is current, so a model left playing from before a cache
            // reset is also stopped.
            if (BackgroundPreviewModel != null)
            {
                BackgroundPreviewModel.Stop();
            }

            if (ForegroundPreviewModel != null)
            {
                ForegroundPreviewModel.Stop();
            }
        }

        public void UpdateProductStatus(IList<StoreProductDrilldownEntry> storeProducts, ProductType parentProductType)
        {
            // Decides by the streaming flag alone, not by which model is currently resolved.
            if (_storeSettings.FeatureConfiguration.IsUnlimitedStreamingEnabled)
            {
                BackgroundPreviewModel.UpdateProductStatus(storeProducts, parentProductType);
            }
            else
            {
                // The ForegroundPreviewModel does not require explicitly setting the product status, signal as playing anyway
                // to enable ProductStates to transition from Preview to OpenInMusicPlayer.
                RaisePropertyChanged("IsCollectionPlaying");
            }
        }

        private void ClearPreviewModel()
        {
            if (_previewModel != null)
            {
                // Unsubscribes before dropping the model so its later events are no longer
                // re-raised; playback itself is not stopped.
                _previewModel.PropertyChanged -= PreviewModelPropertyChanged;

                _previewModel = null;
            }
        }

        private void OnDeviceConfigurationChanged(object sender, EventArgs e)
        {
            ClearPreviewModel();
        }

        private void OnSigninStateChanged(SignedInState state, bool territoryChange)
        {
            ClearPreviewModel();
        }

        private void OnStoreChanged(object sender, EventArgs e)
        {
            ClearPreviewModel();
        }

        private void PreviewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forwards the property name unchanged, so bindings on the facade see the same names
            // as on the model.
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Background is chosen only when all four conditions hold: streaming enabled, a full
        /// account, NmuSettings activated, and not expired. For example, a full account with an
        /// expired subscription gets the foreground model.
        /// </summary>
        private IPreviewModel ResolvePreviewModel()
        {
            bool streamingEnabled = _storeSettings.FeatureConfiguration.IsUnlimitedStreamingEnabled;
            bool signedInWithUserAccount = SignInManager.CurrentUser.AccountState == Music.Features.Account.AccountState.FullAccount;
            bool nmuActivated = SignInManager.NmuSettings.Activated;
            bool isNmuExpired = SignInManager.NmuSettings.HasSubscriptionExpired;

            if (streamingEnabled && signedInWithUserAccount && nmuActivated && !isNmuExpired)
            {
                return BackgroundPreviewModel;
            }
            else
            {
                return ForegroundPreviewModel;
            }
        }
    }
}
