/*
 * Variants whose whole key-to-value map can be replaced at once.
 */
using System.Collections.Generic;

namespace Nokia.Music.Features
{
    public interface ISetVariants : IVariants
    {
        void Set(IDictionary<string, string> variants);
    }
}
