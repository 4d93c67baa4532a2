// Part of the LINQ to SQL stand-in (no counterpart on the phone): an entity a context tracks, with the stored values
// it was read with (to find changes and to check the row version on update).
namespace StandIn.DataLinq
{
    internal sealed class TrackedEntity
    {
        public TrackedEntity(object entity, EntityMeta meta)
        {
            Entity = entity;
            Meta = meta;
        }

        public object Entity { get; private set; }

        public EntityMeta Meta { get; private set; }

        /// <summary>Stored values per column as last read from or written to the file; null for a new entity.</summary>
        public object[] Original { get; set; }

        public string Key { get; set; }

        public bool PendingInsert { get; set; }

        public bool PendingDelete { get; set; }

        public object[] Current()
        {
            var values = new object[Meta.Columns.Count];
            for (var i = 0; i < values.Length; i++)
            {
                values[i] = ValueConverter.ToDb(Meta.Columns[i].GetValue(Entity));
            }

            return values;
        }

        public bool IsModified()
        {
            if (Original == null || PendingInsert || PendingDelete)
            {
                return false;
            }

            var current = Current();
            for (var i = 0; i < current.Length; i++)
            {
                if (!ValueConverter.StoredEquals(current[i], Original[i]))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
