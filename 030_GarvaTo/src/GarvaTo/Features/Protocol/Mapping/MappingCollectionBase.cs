/*
 * Base for a set of uri rules. Protocol is the prefix used to pick the set, and enumeration yields
 * Rules in the order added, which decides which rule matches first.
 */
using System.Collections;
using System.Collections.Generic;

namespace GarvaTo.Features.Protocol.Mapping
{
    internal abstract class MappingCollectionBase : IEnumerable<IUriMapper>
    {
        public abstract string Protocol { get; }

        protected readonly IList<IUriMapper> Rules = new List<IUriMapper>();

        public IEnumerator<IUriMapper> GetEnumerator()
        {
            return Rules.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Rules.GetEnumerator();
        }
    }
}
