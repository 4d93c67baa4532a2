using System.Collections.Generic;
using System.Linq;

namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// The people credited on a product, by role, for the product page's collaborators list. The music service's
    /// product names its actors (performers of films and videos); it names no lyricists, singers, directors,
    /// producers or music directors, so those lists are empty.
    /// </summary>
    public static class ProductCollaboratorExtensions
    {
        private static readonly IEnumerable<string> None = Enumerable.Empty<string>();

        extension(Nokia.Music.Types.Product product)
        {
            public IEnumerable<string> ActorNames
            {
                get
                {
                    return product.Actors == null ? None : product.Actors.Where(a => a != null && !string.IsNullOrEmpty(a.Name)).Select(a => a.Name).ToList();
                }
            }

            public IEnumerable<string> LyricistsNames
            {
                get { return None; }
            }

            public IEnumerable<string> SingerNames
            {
                get { return None; }
            }

            public IEnumerable<string> MovieDirectorNames
            {
                get { return None; }
            }

            public IEnumerable<string> MovieProducerNames
            {
                get { return None; }
            }

            public IEnumerable<string> MusicDirectorNames
            {
                get { return None; }
            }
        }
    }
}
