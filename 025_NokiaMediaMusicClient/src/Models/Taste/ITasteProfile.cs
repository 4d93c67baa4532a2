/*
 * Defines the possible taste profile states and a contract that reports the current state, whether
 * a check is running, and when the state changes.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Taste
{
    public enum TasteProfileState { Unchecked, CannotCheck, NoStore, CheckFailed, HasProfile, NoProfile }

    public interface ITasteProfile : INotifyPropertyChanged
    {
        event System.Action UserTasteProfileStateChanged;

        /// <summary>
        /// Nullable, so an implementation can report no state at all.
        /// </summary>
        TasteProfileState? CurrentUserTasteProfileState { get; }
        bool IsCheckingTasteProfile { get; }
        TasteProfileState CheckCachedTasteProfile();
        Task<TasteProfileState> CheckTasteProfileExists();
    }
}
