/*
 * Extends ISerialiser with an asynchronous load that returns a list of reference-type T items for
 * a given path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Serialisation;

namespace Nokia.Music.Features.ClientSpecific
{
    public interface IExtendedSerialiser : ISerialiser
    {
        Task<IList<T>> LoadAllAsync<T>(string path) where T : class;
    }
}
