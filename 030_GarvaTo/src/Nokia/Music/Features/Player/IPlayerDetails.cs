/*
 * Observable player details: adds the error code and state, player state, skip restriction and
 * allowed skips, and a play session id, plus a Changed event that passes the details.
 */
using System;
using System.ComponentModel;

namespace Nokia.Music.Features.Player
{
    public interface IPlayerDetails : IPlayerDetailsBase, INotifyPropertyChanged
    {
        event Action<IPlayerDetails> Changed;

        string ErrorCode { get; }
        ErrorState ErrorState { get; }
        PlayerState PlayerState { get; }
        bool IsSkipRestricted { get; }
        int AllowedSkips { get; }
        string PlaySessionId { get; }
    }
}
