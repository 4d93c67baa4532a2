using System.Threading.Tasks;

namespace GarvaTo.Features.Utilities
{
    /// <summary>
    /// Describes an object that can be initialised.
    /// </summary>
    public interface IInitialisable
    {
        /// <summary>
        /// Returns a value indicating whether the object is initialised.
        /// </summary>
        bool IsInitialised { get; }
        /// <summary>
        /// Initialises the object. Initialisation should not be done in the object's constructor (to enable this to be carried out when appropriate), and should only be carried out once per object.
        /// </summary>
        /// <returns>A value indicating whether initialisation was successful.</returns>
        Task<bool> InitialiseAsync();
    }
}
