using System;
using System.IO;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Exceptions;


namespace Nokia.InAppAnalytics.Internal.Storage.Private
{
	internal class StoreConfiguration
	{
		public enum StoreType
		{
			/// <summary>
			/// Client defined store
			/// </summary>
			Client,

			/// <summary>
			/// Various application and SDK settings
			/// </summary>
			Settings,

			/// <summary>
			/// Client defined store for storing terminated session data
			/// </summary>
			Tombstone,
		}


		/// <summary>
		/// Constructor of the StoreConfiguration
		/// </summary>
		public StoreConfiguration(string cacheDirectory, string searchFormat, string fileTemplateFormat)
		{
			// Empty strings are rejected the same as null, so every store has a directory, search
			// pattern and file template.
			if(string.IsNullOrEmpty(cacheDirectory))
			{
				throw new ArgumentNullException("cacheDirectory");
			}

			if(string.IsNullOrEmpty(searchFormat))
			{
				throw new ArgumentNullException("searchFormat");
			}

			if(string.IsNullOrEmpty(fileTemplateFormat))
			{
				throw new ArgumentNullException("fileTemplateFormat");
			}		

			Directory = cacheDirectory;
			SearchFormat = searchFormat;
			FileTemplateFormat = fileTemplateFormat;

			// intialize to default value -- one which should not be active
			MaxFileCount = 20;
		}


		public StoreType Type { get; set; }
		public string Directory { get; set; }
		public int MaxFileCount { get; set; }
		public string SearchFormat { get; set; }
		public string FileTemplateFormat { get; set; }
		public string TemplateParameter { get; set; }

        /// <summary>
        /// Client and Settings stores name their files from a template parameter; Tombstone stores
        /// do not need one.
        /// </summary>
        public bool IsTemplateParameterRequired
        {
            get
            {
                bool ret = false;

                switch(Type)
                {
                    case StoreType.Client:
                    case StoreType.Settings:
                        ret = true;
                        break;      
                }

                return ret;
            }
        }  
	}
}
