/*
 * Minimal play session record that pairs a session id with the id of its user.
 */
namespace Nokia.Media.AudioAgent.Core.Data.Interfaces
{
    public interface IPlaySession
    {
        string SessionId { get; set; }

        string UserId { get; set; }    
    }
}
