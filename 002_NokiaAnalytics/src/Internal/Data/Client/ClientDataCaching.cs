/*
 * Holds the client's cache limits and blends them with over-the-air values. The client-set maximum
 * bundle count and minimum bundle size are range-checked on assignment, while the effective values
 * prefer positive over-the-air settings.
 */
using System;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Data.Framework;

namespace Nokia.Analytics.Internal.Data.Client
{
	[DataContract]
	internal class ClientDataCaching : DataSubordinate
	{
		private readonly ClientData clientData;
		private int maximumFilesInCache = BundleConstants.MAXIMUM_FILES_IN_CACHE_DEFAULT;
		private int minimumEntriesInCacheFile = BundleConstants.MINIMUM_BUNDLE_SIZE_DEFAULT;

		public ClientDataCaching(ClientData controller) : base(controller)
		{
			this.clientData = controller;
		}

		[IgnoreDataMember]
		public int MaximumBundlesInCache
		{
			get
			{
				lock (this.ControllerLock)
				{
					// Example: an over-the-air cache size of 50000, an effective minimum bundle
					// size of 10 and a single event size of 250 give 50000 / 2500 = 20 bundles,
					// using integer division. A cache size of zero or less keeps the client value.
					int bundles = this.ClientMaximumBundlesInCache;
					int cache = this.clientData.OverTheAirConfig.MaximumCacheSize;

					if (cache > 0)
						bundles = (int)(cache / (this.MinimumBundleSize * BundleConstants.SINGLE_EVENT_SIZE));
					return bundles;
				}
			}
		}

		[IgnoreDataMember]
		public int MinimumBundleSize
		{
			get
			{
				// A positive over-the-air minimum bundle size replaces the client value; zero or a
				// negative value falls back to it.
				int size = this.ClientMinimumBundleSize;
				int entries = this.clientData.OverTheAirConfig.MinimumBundleSize;

				if (entries > 0)
					size = entries;
				return size;
			}
		}

		[DataMember]
		public int ClientMaximumBundlesInCache
		{
			get
			{
				int maximumBundles;
				lock (this.ControllerLock)
				{
					maximumBundles = this.maximumFilesInCache;
				}
				return maximumBundles;
			}
			set
			{
				lock (this.ControllerLock)
				{
					// Accepts only values inside the inclusive MINIMUM_FILES_IN_CACHE to
					// MAXIMUM_FILES_IN_CACHE range; anything else throws and keeps the previous
					// limit.
					if(value >= BundleConstants.MINIMUM_FILES_IN_CACHE && value <= BundleConstants.MAXIMUM_FILES_IN_CACHE)
						this.maximumFilesInCache = value;
					else
						throw new ArgumentOutOfRangeException(@"MaximumBundlesInCache");
				}
			}
		}

		[DataMember]
		public int ClientMinimumBundleSize
		{
			get
			{
				int minimumBundleSize;
				lock (this.ControllerLock)
				{
					minimumBundleSize = this.minimumEntriesInCacheFile;
				}
				return minimumBundleSize;
			}
			set
			{
				lock (this.ControllerLock)
				{
					// Same inclusive range check, using the bundle-size bounds; rejected values
					// leave the stored size unchanged.
					if (value >= BundleConstants.MINIMUM_BUNDLE_SIZE && value <= BundleConstants.MAXIMUM_BUNDLE_SIZE)
						this.minimumEntriesInCacheFile = value;
					else
						throw new ArgumentOutOfRangeException(@"MinimumBundleSize");
				}
			}
		}
	}
}
