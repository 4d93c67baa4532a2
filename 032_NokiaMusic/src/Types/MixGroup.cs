using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Types
{
    /// <summary>
    /// A group of mixes (a genre or mood of radio).
    /// </summary>
    public sealed class MixGroup : MusicItem
    {
        public MixGroup()
        {
        }

        /// <summary>
        /// A group the client makes itself (featured, picked for the user), named by id and name.
        /// </summary>
        public MixGroup(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// The mixes of the group, once fetched.
        /// </summary>
        public List<Mix> Mixes { get; set; }

        public bool IsFeatured { get; set; }

        public bool IsRecommended { get; set; }

        /// <summary>
        /// How many mixes the group holds, when the service says.
        /// </summary>
        public int MixCount { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as MixGroup;
            return other != null && this.Id == other.Id;
        }

        public override int GetHashCode()
        {
            return (this.Id ?? string.Empty).GetHashCode();
        }

        internal static MixGroup FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            var group = new MixGroup
            {
                IsFeatured = item.Value<bool?>("isfeatured") ?? false,
                IsRecommended = item.Value<bool?>("isrecommended") ?? false,
                MixCount = item.Value<int?>("mixcount") ?? 0
            };
            group.ReadCommon(item);
            return group;
        }

        public static MixGroup FromJTokenPrivate(JToken item, IMusicClientSettings settings = null)
        {
            return FromJToken(item, settings);
        }
    }
}
