using System.Collections.Generic;

namespace Nokia.Music.Features.Protocol.Mapping
{
    /// <summary>
    /// Base class for <see cref="IUriMapper"/> collections.
    /// </summary>
    internal abstract class MappingCollectionBase : IEnumerable<IUriMapper>
    {
        /// <summary> Gets the protocol that will evaluate the uri with these mappings.</summary>
        public abstract string Protocol { get; }

        /// <summary>
        /// Rules enumerate in insertion order, which is the order ProtocolHandler tries them, so an
        /// earlier, broader pattern shadows a later one.
        /// </summary>
        protected readonly IList<IUriMapper> Rules = new List<IUriMapper>(); 

        #region IEnumerable<T>

        public IEnumerator<IUriMapper> GetEnumerator()
        {
            return this.Rules.GetEnumerator();
        }

        #endregion

        #region IEnumerable


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.Rules.GetEnumerator();
        }

        #endregion
    }
}
