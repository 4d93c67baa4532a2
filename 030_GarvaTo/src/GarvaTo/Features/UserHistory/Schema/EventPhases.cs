/*
 * Phase of a user-history event: Unknown is the default zero value, followed by Start or Complete.
 */
namespace GarvaTo.Features.UserHistory.Schema
{
	public enum EventPhases
	{
		Unknown,
		Start,
		Complete
	}
}
