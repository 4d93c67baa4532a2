/*
 * Describes where a store keeps its files and how they are named. It holds the storage type,
 * directory, search pattern, file template, file limit and a hashed template parameter, plus the
 * store kind that decides whether that parameter is needed.
 */
using System;
using System.Text.RegularExpressions;
using Nokia.Analytics.Internal.Platform.Storage;
using Nokia.Analytics.Internal.Utilities;

namespace Nokia.Analytics.Internal.Storage.Private
{
	internal class StoreConfiguration
	{
		/// <summary>
		/// Client and Settings stores need a per-key template parameter; Tombstone does not. An
		/// unset Type defaults to Client, the first member.
		/// </summary>
		public enum StoreType
		{
			Client,
			Settings,
			Tombstone
		};
		
		private string internalTemplateParameter;

		public StoreConfiguration(PlatformDirectoryFactory.StorageType storageType, string cacheDirectory, string searchFormat, string fileTemplateFormat)
		{
			// Empty strings are rejected with ArgumentNullException, just like null.
			if (string.IsNullOrEmpty(cacheDirectory))
				throw new ArgumentNullException("cacheDirectory");
			if (string.IsNullOrEmpty(searchFormat))
				throw new ArgumentNullException("searchFormat");
			if (string.IsNullOrEmpty(fileTemplateFormat))
				throw new ArgumentNullException("fileTemplateFormat");
			// The storage type must lie between Application and OEM in enum order.
			if (storageType < PlatformDirectoryFactory.StorageType.Application || storageType > PlatformDirectoryFactory.StorageType.OEM)
				throw new ArgumentOutOfRangeException("storageType", @"Invalid storage type value.");

			Directory = cacheDirectory;
			SearchFormat = searchFormat;
			FileTemplateFormat = fileTemplateFormat;
			StorageType = storageType;

			// Default file limit; the settings store lowers it to 11.
			MaxFileCount = 20;
		}

		public StoreType Type
		{
			get;
			set;
		}

		public string Directory
		{
			get;
			set;
		}

		public int MaxFileCount
		{
			get;
			set;
		}

		public string SearchFormat
		{
			get;
			set;
		}

		public string FileTemplateFormat
		{
			get;
			set;
		}

		/// <summary>
		/// The value that's used to replace the {0} template parameter in FileTemplateFormat.
		/// </summary>
		public string TemplateParameter
		{
			get
			{
				return this.internalTemplateParameter;
			}
			set
			{
				// The getter returns this processed value, not what was assigned. It is the SHA-1
				// hash with every run of non-alphanumeric characters removed, so only letters and
				// digits reach file names.
				this.internalTemplateParameter = Regex.Replace(CryptographicUtility.GetSha1Hash(value), "[^0-9a-zA-Z]+", string.Empty);
			}
		}

		/// <summary>
		/// The storage type of the cache directory.
		/// </summary>
		public PlatformDirectoryFactory.StorageType StorageType
		{
			get;
			set;
		}

		/// <summary>
		/// Does the store require a unique file name parameter (hash) for each client key?
		/// </summary>
		public bool IsTemplateParameterRequired
		{
			get
			{
				bool isRequired = false;

				switch (this.Type)
				{
					case StoreType.Client:
					case StoreType.Settings:
						isRequired = true;
						break;
				}

				return isRequired;
			}
		}
	}
}
