/*
 * Player details that can also be serialised to a string.
 */
namespace GarvaTo.Features.Player
{
	public interface IBackgroundPlayerDetails : IPlayerDetailsBase
	{
		string Serialise();
	}
}
