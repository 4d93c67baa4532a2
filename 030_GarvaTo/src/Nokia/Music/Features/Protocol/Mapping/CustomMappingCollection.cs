using System.Collections.Generic;

namespace Nokia.Music.Features.Protocol.Mapping
{
    /// <summary>
    /// Contains <see cref="IUriMapper"/> rules as supplied by the constructor.
    /// </summary>
    internal sealed class CustomMappingCollection : MappingCollectionBase
    {
        public override string Protocol
        {
            // Fixed scheme, so injected rules only see uris beginning with nokia-music, compared
            // case-insensitively.
            get { return "nokia-music"; }
        }

        public CustomMappingCollection(IEnumerable<IUriMapper> mappings)
        {
            foreach (var mapping in mappings)
            {
                this.Rules.Add(mapping);
            }
        }
    }
}
