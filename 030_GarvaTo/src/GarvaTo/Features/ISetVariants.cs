/*
 * Variants that accept a dictionary of string keys and values through Set.
 */
using System.Collections.Generic;

namespace GarvaTo.Features
{
    public interface ISetVariants : IVariants
    {
        void Set(IDictionary<string, string> variants);
    }
}
