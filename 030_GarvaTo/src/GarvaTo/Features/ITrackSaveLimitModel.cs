/*
 * Exposes a single flag telling whether saving a track is allowed.
 */
namespace GarvaTo.Features
{
	public interface ITrackSaveLimitModel
	{
		bool IsTrackSaveAllowed { get; }
	}
}
