/*
 * Adds to ISerialiser an asynchronous load of a list of T from a path, where T must be a reference
 * type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Serialisation;

namespace GarvaTo.Features.ClientSpecific
{
    public interface IExtendedSerialiser : ISerialiser
    {
        Task<IList<T>> LoadAllAsync<T>( string path ) where T : class;
    }
}
