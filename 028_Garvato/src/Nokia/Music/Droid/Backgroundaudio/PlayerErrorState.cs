namespace Nokia.Music.Droid.Backgroundaudio {
	/// <summary>
	/// Values mix negative and positive codes, so the sign alone does not classify an error.
	/// </summary>
	public enum PlayerErrorState {

		FileOrNetworkOperationError = -1004,

		MediaMalformed = -1007,

		MediaNotValid = 100,

		MediaServerDied = 200,

		MediaTimedOut = -110,

		MediaUnsupported = -1010,

		/// <summary>
		/// Fallback when a code matches none of the others.
		/// </summary>
		Unknown = -1,
	}
}
