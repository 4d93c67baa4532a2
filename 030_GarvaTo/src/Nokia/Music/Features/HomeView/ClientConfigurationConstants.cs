namespace Nokia.Music.Features.HomeView
{
	/// <summary>
	/// Constants used for the client configuration.
	/// </summary>
	internal class ClientConfigurationConstants
	{
		/// <summary>
		/// File name for the cached client configuration.
		/// </summary>
		internal const string ConfigCacheFile = "clientconfig.dat";
	}
}
