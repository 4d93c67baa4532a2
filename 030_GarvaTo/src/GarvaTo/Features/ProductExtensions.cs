/*
 * Picks a product's main artist: the first performer, otherwise the first actor, otherwise a new
 * Artist with empty Id and Name.
 */
using GarvaTo.Features.Extensions;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    public static class ProductExtensions
    {
        public static Artist GetMainArtist(this Product product)
        {
            if (product.Performers.AnySafe())
            {
                return product.Performers[0];
            }
            if (product.Actors.AnySafe())
            {
                return product.Actors[0];
            }
            return new Artist { Id = string.Empty, Name = string.Empty };
        }
    }
}
