using Nokia.Music.Features.Account.Taste;

namespace Nokia.Music.Features.Taste
{
    /// <summary>
    /// Taste profile interface exposing profile setters
    /// </summary>
    public interface ISetTasteProfile : ITasteProfile
    {
        /// <summary>
        /// Sets state of the default profile flag
        /// </summary>
        /// <param name="hasProfile">the default Taste Profile status</param>
        void SetDefaultProfileState(bool hasProfile);
        
        /// <summary>
        /// Set profile created state
        /// </summary>
        void ProfileCreated();
    }
}
