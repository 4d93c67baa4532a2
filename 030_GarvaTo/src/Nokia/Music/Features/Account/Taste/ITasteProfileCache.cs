/*
 * Declares the states a taste profile check can report, and an interface that returns the current
 * state asynchronously.
 */
namespace Nokia.Music.Features.Account.Taste
{
    using System.Threading.Tasks;

    public enum TasteProfileState
    {
        Unchecked,

        CannotCheck,

        NoStore,

        CheckFailed,

        HasProfile,

        NoProfile
    }

    public interface ITasteProfileCache
    {
        Task<TasteProfileState> GetProfileStateAsync();
    }
}
