/*
 * Exposes the most recent API response for callers to inspect.
 */
using Nokia.Music.Private;
using Nokia.Music;

namespace GarvaTo.Features.Utilities
{
	public interface IApiResponseInfo
	{
		Response LastApiResponse { get; }
	}
}
