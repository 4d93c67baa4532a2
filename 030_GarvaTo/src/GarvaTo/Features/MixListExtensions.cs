/*
 * Wraps each mix in a MixWrapper and returns a new list in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Features.Mixes;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    public static class MixListExtensions
    {
        public static IList<MixWrapper<Mix>> Wrap(this IList<Mix> mixes)
        {
            return mixes.Select(x => new MixWrapper<Mix>(x)).ToList();
        }
    }
}
