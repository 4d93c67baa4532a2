/*
 * Holds the user's unlimited-music subscription state and keeps a copy of it in a serialised cache
 * file. That state is whether the device is activated, whether a subscription exists, its end date
 * and whether it has expired. The two parse methods work these values out from subscription
 * objects. They then clear any stored dismissal of the expiry warning while the subscription is
 * current, raise SubscriptionParsed, and write the whole object to the cache. Getters load lazily:
 * a read made before anything is set or loaded deserialises the cache file and copies its values
 * in through the private setters. Reset changes the in-memory values only.
 */
using System;
using System.Linq;
using Nokia.Utilities.Phone.Application;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music.Features.Account;
using Nokia.Music.Private.Types.Account;
using Nokia.Utilities.Serialisation;
using Nokia.Media.MusicClient.DependencyInjection;

namespace Nokia.Media.MusicClient.Models.Account
{
	#region Type definition

	public class NmuSettings : INmuSettings
	{
        /// <summary>
        /// Raised synchronously after a parse has updated the properties and before the cache file
        /// is written, so handlers see the new values while the file may still hold the old ones.
        /// </summary>
        public event Action SubscriptionParsed;

		#region Constants

        /// <summary>
        /// Settings key whose value is the user id passed to SetDismissedNmuExpiryWarningKey;
        /// elsewhere only its presence is tested or it is removed.
        /// </summary>
        private const string DismissedNmuExpiryWarningKey = "DismissedNmuExpiryWarning";

		/// <summary>
		/// Cached filename
		/// </summary>
		public const string CachedFilename = "NmuSettings.dat";

		#endregion

		#region Dependencies

		/// <summary>
		/// Gets or sets the application settings.
		/// </summary>
		/// <value>
		/// The application settings.
		/// </value>
		[Inject]
		public IApplicationSettings ApplicationSettings { private get; set; }

		/// <summary>
		/// Gets or sets the serialiser.
		/// </summary>
		/// <value>
		/// The serialiser.
		/// </value>
		[Inject]
		public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// Gets or sets the client music logger.
        /// </summary>
        /// <value>
        /// The client music logger.
        /// </value>
        [Inject]
        public IMusicClientLogger ClientLogger { private get; set; }
		#endregion

		#region Fields

		private bool _onRegisteredDevice;
		private bool _activated;
		/// <summary>
		/// Stays false until a setter other than Activated's runs or a load succeeds. While it is
		/// false, each property read tries the file again, so a missing or unreadable file is
		/// retried on every read.
		/// </summary>
		private bool _cacheLoaded = false;
		private bool _hasNmuOnAnyDevice;
		private bool _hasSubscriptionEndDate;
		private bool _hasSubscriptionExpired;
		private DateTime? _subscriptionEndDate;
		#endregion
        #region Properties

        public bool Activated
        {
            get
            {
                if (_cacheLoaded == false)
                {
                    LoadCacheFromIsolatedStorage();
                }
                return _activated;
            }
            private set
            {
                // Unlike the other setters this leaves _cacheLoaded unchanged, so setting only
                // Activated still lets a later read load values from the file.
                _activated = value;
            }
        }

		public int DaysRemainingOnSubscription
		{
			get
			{
				if (this.HasSubscriptionExpired)
				{
					return 0;
				}

				if (this.SubscriptionEndDate == null)
				{
					return 0;
				}

				// Subtracts calendar dates, so time of day is ignored: an end date four days after
				// today's UTC date gives 4, and an end date on today's date gives 0.
				var deltaInUtc = this.SubscriptionEndDate.Value.Date - DateTime.UtcNow.Date;
				return deltaInUtc.Days;
			}
		}

		public bool HasNmuOnAnyDevice
		{
			get
			{
				if (_cacheLoaded == false)
				{
					LoadCacheFromIsolatedStorage();
				}
				return _hasNmuOnAnyDevice;
			}
			private set
			{
				_hasNmuOnAnyDevice = value;
				_cacheLoaded = true;
			}
		}

		public bool HasSubscriptionEndDate
		{
			get
			{
				if (_cacheLoaded == false)
				{
					LoadCacheFromIsolatedStorage();
				}
				return _hasSubscriptionEndDate;
			}
			private set
			{
				_hasSubscriptionEndDate = value;
				_cacheLoaded = true;
			}
		}

		public bool HasSubscriptionExpired
		{
			get
			{
				if (_cacheLoaded == false)
				{
					LoadCacheFromIsolatedStorage();
				}
				return _hasSubscriptionExpired;
			}
            protected set
			{
				_hasSubscriptionExpired = value;
				_cacheLoaded = true;
			}
		}

		public DateTime? SubscriptionEndDate
		{
			get
			{
				if (_cacheLoaded == false)
				{
					LoadCacheFromIsolatedStorage();
				}
				return _subscriptionEndDate;
			}
			protected set
			{
				_subscriptionEndDate = value;
				_cacheLoaded = true;
			}
		}

		#endregion

		#region Methods

        public bool ContainsDismissedNmuExpiryWarningKey()
        {
            return ApplicationSettings.Contains(DismissedNmuExpiryWarningKey);
        }

        public void ParseSubscription(Nokia.Music.Private.Types.Account.Subscription subscription)
        {
            if ((subscription != null) && 
                ((subscription.Status == SubscriptionStatus.Active) || (subscription.Status == SubscriptionStatus.Cancelled)))
            {
                this.HasNmuOnAnyDevice = true;
                // Converted to local time so it compares directly with the local server time on
                // the next line.
                this.SubscriptionEndDate = subscription.Validity.Expires.ToLocalTime();

                // Uses ServerTime rather than the device clock; an end date exactly equal to now
                // still counts as current.
                this.HasSubscriptionExpired = ServerTime.DateTimeUtc.ToLocalTime() > this.SubscriptionEndDate;
                // A current subscription has an end date to show, while an expired one is reported
                // as having none.
                this.HasSubscriptionEndDate = !this.HasSubscriptionExpired;
                if (!HasSubscriptionExpired)
                {
                    // Clears any recorded dismissal of the expiry warning while the subscription
                    // is current.
                    this.RemoveDismissedNmuExpiryWarningKey();
                }

                // Copying the delegate first means a handler unsubscribing between the null check
                // and the call cannot cause a null invocation.
                var handler = SubscriptionParsed;
                if (null != handler)
                {
                    handler();
                }

                // Writes this whole instance only after the handlers have returned.
                this.SaveCacheToIsolatedStorage(this);
            }
        }

		public void ParseSubscriptions(Nokia.Music.Features.Account.Subscriptions.IUserSubscriptions subscriptions)
		{
			if (subscriptions != null)
			{
				var device = subscriptions.Device;

				if (device != null)
				{
                    // A null device leaves Activated at its previous value.
                    Activated = device.IsDeviceRegistered;
				}

                // Takes the first Active or Cancelled entry of any type. If that entry is not
                // UnlimitedMusic, the check below fails and nothing is updated, even when a later
                // entry is UnlimitedMusic.
                Nokia.Music.Private.Types.Account.Subscription nmuSubscription = subscriptions.Subscriptions.FirstOrDefault(x => x.Status == SubscriptionStatus.Active || x.Status == SubscriptionStatus.Cancelled);
                
                if (nmuSubscription != null && 
                    nmuSubscription.Type == SubscriptionType.UnlimitedMusic && 
					((nmuSubscription.Status == SubscriptionStatus.Active) || (nmuSubscription.Status == SubscriptionStatus.Cancelled)))
				{					
					this.HasNmuOnAnyDevice = true;
					this.SubscriptionEndDate = nmuSubscription.Validity.Expires.ToLocalTime();
                    
                    // Expiry counts only on an activated device, and Cancelled status counts as
                    // expired straight away. Example: Cancelled with an end date next week and
                    // Activated true gives true; the same with Activated false gives false.
                    this.HasSubscriptionExpired = (ServerTime.DateTimeUtc.ToLocalTime() > this.SubscriptionEndDate || nmuSubscription.Status == SubscriptionStatus.Cancelled) && this.Activated;
                    // Needs Active status and an activated device, so a Cancelled subscription
                    // never reports an end date here.
                    this.HasSubscriptionEndDate = !this.HasSubscriptionExpired && Activated && (nmuSubscription.Status == SubscriptionStatus.Active);
                    if (!HasSubscriptionExpired)
                    {
                        this.RemoveDismissedNmuExpiryWarningKey();
                    }
                    var handler = SubscriptionParsed;
                    if (null != handler)
                    {
                        handler();
                    }
                    this.SaveCacheToIsolatedStorage(this);
				}
			}
		}

        public void SetDismissedNmuExpiryWarningKey(string userid)
        {
            // Stores the user id as the key's value.
            this.ApplicationSettings.Set(DismissedNmuExpiryWarningKey, userid);
        }

		public void UpdateStatus(Nokia.Music.Features.Account.Cwm latestNmuState, DateTime time)
		{
		}

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			// Because the setters after this one mark the cache as loaded, later reads return
			// these defaults instead of reading the file, which is left as it was.
			this.Activated = false;
			this.HasNmuOnAnyDevice = false;
			this.HasSubscriptionEndDate = false;
			this.HasSubscriptionExpired = false;
			this.SubscriptionEndDate = null;
		}

        private void RemoveDismissedNmuExpiryWarningKey()
        {
            this.ApplicationSettings.Remove(DismissedNmuExpiryWarningKey);
        }

		/// <summary>
		/// Saves the cache to isolated storage.
		/// </summary>
		/// <param name="settings">The settings.</param>
		private void SaveCacheToIsolatedStorage(NmuSettings settings)
		{
			// Takes the serialiser from Kernel_Serialiser.Get() rather than from the injected
			// Serialiser property.
			ISerialiser serialiser = Kernel_Serialiser.Get();

			try
			{
				if (serialiser != null)
				{
					serialiser.Serialise<NmuSettings>(CachedFilename, settings);
				}
			}
			catch (Exception e)
			{
                ClientLogger.LogAsync(e, ClientLogCategory.Error);
				// Discards the cache file after a failed write.
				serialiser.TryDestroy(CachedFilename);
			}
		}

        /// <summary>
        /// Loads the cache from isolated storage.
        /// </summary>
        /// <returns></returns>
        protected bool LoadCacheFromIsolatedStorage()
        {
            // Returns true only when a non-null cached instance was copied in. It returns false
            // when there is no serialiser, when no instance comes back, or after an error, and in
            // each of those cases the cache stays unloaded.
            ISerialiser serialiser = Kernel_Serialiser.Get();

            if (serialiser == null)
            {
                return false;
            }

            try
            {
                NmuSettings cachedSettings = serialiser.Deserialize<NmuSettings>(CachedFilename);

                if (cachedSettings != null)
                {
                    // Copying through the setters marks the cache as loaded, so later getters skip
                    // the file.
                    this.AssignSettings(cachedSettings);
                    return true;
                }
            }
            catch (Exception e)
            {
				ClientLogger.LogAsync(e, ClientLogCategory.Error);
                // Discards the cache file that failed to deserialise.
                serialiser.TryDestroy(CachedFilename);
            }
            return false;
        }

        /// <summary>
        /// Assigns (and overwrites) the internal values with those from the <paramref name="settings"/> parameter.
        /// </summary>
        /// <param name="settings">A cached instance of <see cref="NmuSettings"/>.</param>
        private void AssignSettings(NmuSettings settings)
        {
            // Overwrites every value, including any set earlier on this instance.
            this.Activated = settings.Activated;
            this.HasNmuOnAnyDevice = settings.HasNmuOnAnyDevice;
            this.HasSubscriptionEndDate = settings.HasSubscriptionEndDate;
            this.HasSubscriptionExpired = settings.HasSubscriptionExpired;
            this.SubscriptionEndDate = settings.SubscriptionEndDate;
		}
		#endregion
	}

	#endregion
}
