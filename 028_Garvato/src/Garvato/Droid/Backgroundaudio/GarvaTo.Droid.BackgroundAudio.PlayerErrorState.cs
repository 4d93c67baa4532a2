/*
 * Named numeric error codes that a background audio player can report, with Unknown set to -1.
 */
namespace GarvaTo.Droid.BackgroundAudio {
	public enum PlayerErrorState {

		FileOrNetworkOperationError = -1004,

		MediaMalformed = -1007,

		MediaNotValid = 200,

		MediaServerDied = 100,

		MediaTimedOut = -110,

		MediaUnsupported = -1010,

		Unknown = -1,
	}
}
