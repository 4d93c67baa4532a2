/*
 * Exposes a caller-supplied list of rules, kept in the given order, under the "nokia-music"
 * prefix. A handler built with this collection alone maps only uris beginning with that prefix.
 */
using System.Collections.Generic;

namespace GarvaTo.Features.Protocol.Mapping
{
    internal sealed class CustomMappingCollection : MappingCollectionBase
    {
        /// <summary>Constructor</summary>
        public CustomMappingCollection( IEnumerable<IUriMapper> mappings )
        {
            foreach (var mapping in mappings)
            {
                Rules.Add( mapping );
            }
        }

        public override string Protocol
        {
            get { return "nokia-music"; }// custom mappings work only for nokia-music
        }
    }
}
