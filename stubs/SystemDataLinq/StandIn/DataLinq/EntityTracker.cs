// Part of the LINQ to SQL stand-in (no counterpart on the phone): a context's identity map, pending inserts and
// deletes, change detection, SubmitChanges with optimistic concurrency on the version column, Refresh and conflict
// resolution. Works on the SQLite file through SqliteSession.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq;
using System.Globalization;
using System.Linq;

namespace StandIn.DataLinq
{
    internal sealed class EntityTracker
    {
        private static long _versionCounter = DateTime.UtcNow.Ticks;

        private readonly DataContext _context;
        private readonly Dictionary<string, TrackedEntity> _identity = new Dictionary<string, TrackedEntity>();
        private readonly Dictionary<object, TrackedEntity> _byEntity = new Dictionary<object, TrackedEntity>(ReferenceComparer.Instance);
        private readonly List<TrackedEntity> _inserts = new List<TrackedEntity>();
        private readonly List<TrackedEntity> _deletes = new List<TrackedEntity>();

        public EntityTracker(DataContext context)
        {
            _context = context;
        }

        private string Path
        {
            get { return _context.DatabasePath; }
        }

        // ---- reading --------------------------------------------------------------------------------------------

        public List<object> LoadAll(EntityMeta meta)
        {
            List<Dictionary<string, object>> rows;
            using (var session = new SqliteSession(Path))
            {
                if (!session.TableExists(meta.TableName))
                {
                    throw new SqliteStoreException(string.Format("The table {0} does not exist in {1}.", meta.TableName, System.IO.Path.GetFileName(Path)));
                }

                rows = session.Query("SELECT * FROM " + meta.QuotedTable);
            }

            return rows.Select(row => Materialize(meta, row)).ToList();
        }

        private object Materialize(EntityMeta meta, Dictionary<string, object> row)
        {
            var key = KeyOf(meta, meta.Keys.Select(k => Stored(row, k)).ToArray());
            TrackedEntity existing;
            if (_identity.TryGetValue(key, out existing))
            {
                // As on the phone, an entity already tracked keeps its current values; Refresh reloads it.
                return existing.Entity;
            }

            var type = meta.Discriminator != null ? meta.TypeFor(Stored(row, meta.Discriminator)) : meta.RootType;
            var entity = Activator.CreateInstance(type, true);
            var entry = new TrackedEntity(entity, meta) { Key = key };
            Apply(entry, ToStoredArray(meta, row), null);
            entry.Original = entry.Current();
            _identity[key] = entry;
            _byEntity[entity] = entry;
            AttachAssociations(entry);
            return entity;
        }

        private void AttachAssociations(TrackedEntity entry)
        {
            foreach (var association in entry.Meta.AssociationsOf(entry.Entity))
            {
                var set = association.GetSet(entry.Entity);
                if (set == null)
                {
                    continue;
                }

                var thisColumn = entry.Meta.Column(association.ThisKey);
                var otherMeta = EntityMeta.For(association.OtherType);
                var otherColumn = otherMeta.Column(association.OtherKey);
                var owner = entry.Entity;
                set.SetDeferredSource(() =>
                {
                    var key = ValueConverter.ToDb(thisColumn.GetValue(owner));
                    return _context.GetTable(otherMeta.RootType).Cast<object>()
                        .Where(o => association.OtherType.IsInstanceOfType(o) && ValueConverter.StoredEquals(ValueConverter.ToDb(otherColumn.GetValue(o)), key))
                        .ToList();
                });
            }
        }

        private static object Stored(Dictionary<string, object> row, ColumnMeta column)
        {
            object value;
            return row.TryGetValue(column.Name, out value) ? value : null;
        }

        private static object[] ToStoredArray(EntityMeta meta, Dictionary<string, object> row)
        {
            return meta.Columns.Select(c => Stored(row, c)).ToArray();
        }

        /// <summary>Sets column members from stored values; with <paramref name="onlyWhere"/> only those columns.</summary>
        private static void Apply(TrackedEntity entry, object[] stored, Func<int, bool> onlyWhere)
        {
            for (var i = 0; i < entry.Meta.Columns.Count; i++)
            {
                if (onlyWhere != null && !onlyWhere(i))
                {
                    continue;
                }

                var column = entry.Meta.Columns[i];
                if (column.AppliesTo(entry.Entity))
                {
                    column.SetValue(entry.Entity, ValueConverter.FromDb(stored[i], column.ClrType));
                }
            }
        }

        private static string KeyOf(EntityMeta meta, object[] storedKeys)
        {
            return meta.TableName + "\u0001" + string.Join("\u0001", storedKeys.Select(k => k == null ? "\u0000" : Convert.ToString(k is byte[] ? Convert.ToBase64String((byte[])k) : k, CultureInfo.InvariantCulture)));
        }

        private static string KeyOf(TrackedEntity entry)
        {
            return KeyOf(entry.Meta, entry.Meta.Keys.Select(k => ValueConverter.ToDb(k.GetValue(entry.Entity))).ToArray());
        }

        private Dictionary<string, object> ReadRow(SqliteSession session, TrackedEntity entry)
        {
            var keys = entry.Meta.Keys;
            var where = string.Join(" AND ", keys.Select(k => "\"" + k.Name + "\" = ?"));
            var args = keys.Select(k => (entry.Original != null ? entry.Original[entry.Meta.Columns.IndexOf(k)] : null) ?? ValueConverter.ToDb(k.GetValue(entry.Entity))).ToArray();
            return session.Query("SELECT * FROM " + entry.Meta.QuotedTable + " WHERE " + where, args).FirstOrDefault();
        }

        // ---- pending changes ------------------------------------------------------------------------------------

        public void InsertOnSubmit(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            TrackedEntity entry;
            if (_byEntity.TryGetValue(entity, out entry))
            {
                if (entry.PendingDelete)
                {
                    entry.PendingDelete = false;
                    _deletes.Remove(entry);
                }

                return;
            }

            entry = new TrackedEntity(entity, EntityMeta.For(entity.GetType())) { PendingInsert = true };
            _byEntity[entity] = entry;
            _inserts.Add(entry);
        }

        public void DeleteOnSubmit(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            TrackedEntity entry;
            if (!_byEntity.TryGetValue(entity, out entry))
            {
                throw new InvalidOperationException("Cannot remove an entity that has not been attached.");
            }

            if (entry.PendingInsert)
            {
                _inserts.Remove(entry);
                _byEntity.Remove(entity);
                return;
            }

            if (!entry.PendingDelete)
            {
                entry.PendingDelete = true;
                _deletes.Add(entry);
            }
        }

        public ChangeSet GetChangeSet()
        {
            CollectAssociatedInserts();
            return new ChangeSet(
                _inserts.Select(e => e.Entity).ToList(),
                _byEntity.Values.Where(e => e.IsModified()).Select(e => e.Entity).ToList(),
                _deletes.Select(e => e.Entity).ToList());
        }

        /// <summary>New entities added to a tracked entity's EntitySet are inserted with it, as on the phone.</summary>
        private void CollectAssociatedInserts()
        {
            var queue = new Queue<TrackedEntity>(_byEntity.Values.Where(e => !e.PendingDelete).ToList());
            while (queue.Count > 0)
            {
                var entry = queue.Dequeue();
                foreach (var association in entry.Meta.AssociationsOf(entry.Entity))
                {
                    var set = association.GetSet(entry.Entity);
                    if (set == null)
                    {
                        continue;
                    }

                    foreach (var child in set.LoadedItems.Cast<object>().ToList())
                    {
                        if (!_byEntity.ContainsKey(child))
                        {
                            InsertOnSubmit(child);
                            queue.Enqueue(_byEntity[child]);
                        }
                    }
                }
            }
        }

        // ---- submit ---------------------------------------------------------------------------------------------

        public void SubmitChanges(ConflictMode mode)
        {
            CollectAssociatedInserts();
            var conflicts = new List<ObjectChangeConflict>();
            var done = new List<Action>();
            using (var session = new SqliteSession(Path))
            {
                session.Begin();
                foreach (var entry in _inserts.ToList())
                {
                    Insert(session, entry, done);
                }

                foreach (var entry in _byEntity.Values.Where(e => e.IsModified()).ToList())
                {
                    if (!Update(session, entry, done))
                    {
                        conflicts.Add(Conflict(session, entry));
                        if (mode == ConflictMode.FailOnFirstConflict)
                        {
                            break;
                        }
                    }
                }

                if (conflicts.Count == 0 || mode == ConflictMode.ContinueOnConflict)
                {
                    foreach (var entry in _deletes.ToList())
                    {
                        if (!Delete(session, entry, done))
                        {
                            conflicts.Add(Conflict(session, entry));
                            if (mode == ConflictMode.FailOnFirstConflict)
                            {
                                break;
                            }
                        }
                    }
                }

                if (conflicts.Count > 0)
                {
                    session.Rollback();
                    _context.ChangeConflicts.Fill(conflicts);
                    throw new ChangeConflictException(conflicts.Count == 1 ? "Row not found or changed." : conflicts.Count + " of the updates failed.");
                }

                session.Commit();
            }

            _context.ChangeConflicts.Clear();
            foreach (var action in done)
            {
                action();
            }
        }

        private void Insert(SqliteSession session, TrackedEntity entry, List<Action> done)
        {
            var meta = entry.Meta;
            if (meta.Discriminator != null)
            {
                var code = meta.DiscriminatorFor(entry.Entity.GetType());
                if (code != null)
                {
                    meta.Discriminator.SetValue(entry.Entity, code);
                }
            }

            var previousVersion = meta.Version != null ? meta.Version.GetValue(entry.Entity) : null;
            if (meta.Version != null)
            {
                meta.Version.SetValue(entry.Entity, ValueConverter.FromDb(NewVersion(), meta.Version.ClrType));
            }

            var columns = meta.Columns.Where(c => !c.IsDbGenerated && c.AppliesTo(entry.Entity)).ToList();
            var sql = "INSERT INTO " + meta.QuotedTable + " (" + string.Join(", ", columns.Select(c => "\"" + c.Name + "\"")) + ") VALUES ("
                + string.Join(", ", columns.Select(c => "?")) + ")";
            try
            {
                session.Execute(sql, columns.Select(c => ValueConverter.ToDb(c.GetValue(entry.Entity))).ToArray());
            }
            catch
            {
                if (meta.Version != null)
                {
                    meta.Version.SetValue(entry.Entity, previousVersion);
                }

                throw;
            }

            var generated = meta.Columns.FirstOrDefault(c => c.IsDbGenerated && c.IsPrimaryKey);
            if (generated != null)
            {
                generated.SetValue(entry.Entity, ValueConverter.FromDb(session.LastInsertId, generated.ClrType));
            }

            done.Add(() =>
            {
                entry.PendingInsert = false;
                _inserts.Remove(entry);
                entry.Original = entry.Current();
                entry.Key = KeyOf(entry);
                _identity[entry.Key] = entry;
            });
        }

        private bool Update(SqliteSession session, TrackedEntity entry, List<Action> done)
        {
            var meta = entry.Meta;
            var current = entry.Current();
            var changed = Enumerable.Range(0, current.Length)
                .Where(i => !meta.Columns[i].IsVersion && !ValueConverter.StoredEquals(current[i], entry.Original[i]))
                .ToList();
            if (meta.Version != null)
            {
                var versionIndex = meta.Columns.IndexOf(meta.Version);
                current[versionIndex] = NewVersion();
                changed.Add(versionIndex);
            }

            var args = new List<object>();
            var set = string.Join(", ", changed.Select(i =>
            {
                args.Add(current[i]);
                return "\"" + meta.Columns[i].Name + "\" = ?";
            }));
            var where = WhereOriginal(entry, args);
            if (session.Execute("UPDATE " + meta.QuotedTable + " SET " + set + " WHERE " + where, args.ToArray()) == 0)
            {
                return false;
            }

            done.Add(() =>
            {
                if (meta.Version != null)
                {
                    meta.Version.SetValue(entry.Entity, ValueConverter.FromDb(current[meta.Columns.IndexOf(meta.Version)], meta.Version.ClrType));
                }

                entry.Original = current;
            });
            return true;
        }

        private bool Delete(SqliteSession session, TrackedEntity entry, List<Action> done)
        {
            var args = new List<object>();
            var where = WhereOriginal(entry, args);
            if (session.Execute("DELETE FROM " + entry.Meta.QuotedTable + " WHERE " + where, args.ToArray()) == 0)
            {
                return false;
            }

            done.Add(() => Forget(entry));
            return true;
        }

        /// <summary>Key columns as read, plus the version column when the table has one (optimistic concurrency).</summary>
        private static string WhereOriginal(TrackedEntity entry, List<object> args)
        {
            var meta = entry.Meta;
            var parts = new List<string>();
            foreach (var key in meta.Keys)
            {
                parts.Add("\"" + key.Name + "\" = ?");
                args.Add(entry.Original[meta.Columns.IndexOf(key)]);
            }

            if (meta.Version != null)
            {
                var original = entry.Original[meta.Columns.IndexOf(meta.Version)];
                if (original == null)
                {
                    parts.Add("\"" + meta.Version.Name + "\" IS NULL");
                }
                else
                {
                    parts.Add("\"" + meta.Version.Name + "\" = ?");
                    args.Add(original);
                }
            }

            return string.Join(" AND ", parts);
        }

        private ObjectChangeConflict Conflict(SqliteSession session, TrackedEntity entry)
        {
            var row = ReadRow(session, entry);
            var members = new List<MemberChangeConflict>();
            var current = entry.Current();
            for (var i = 0; i < entry.Meta.Columns.Count; i++)
            {
                var column = entry.Meta.Columns[i];
                var database = row == null ? null : Stored(row, column);
                if (row != null && !ValueConverter.StoredEquals(database, entry.Original[i]))
                {
                    members.Add(new MemberChangeConflict(
                        column.Member,
                        ValueConverter.FromDb(current[i], column.ClrType),
                        ValueConverter.FromDb(entry.Original[i], column.ClrType),
                        ValueConverter.FromDb(database, column.ClrType)));
                }
            }

            return new ObjectChangeConflict(this, entry, members);
        }

        private static byte[] NewVersion()
        {
            return BitConverter.GetBytes(System.Threading.Interlocked.Increment(ref _versionCounter));
        }

        private void Forget(TrackedEntity entry)
        {
            entry.PendingDelete = false;
            _deletes.Remove(entry);
            _inserts.Remove(entry);
            _byEntity.Remove(entry.Entity);
            if (entry.Key != null)
            {
                _identity.Remove(entry.Key);
            }
        }

        // ---- refresh and conflicts ------------------------------------------------------------------------------

        public bool IsDeletedInDatabase(TrackedEntity entry)
        {
            using (var session = new SqliteSession(Path))
            {
                return ReadRow(session, entry) == null;
            }
        }

        public void Resolve(TrackedEntity entry, RefreshMode mode, bool autoResolveDeletes)
        {
            if (!Reload(entry, mode) && autoResolveDeletes)
            {
                Forget(entry);
            }
        }

        public void Refresh(RefreshMode mode, IEnumerable entities)
        {
            foreach (var entity in entities.Cast<object>().ToList())
            {
                TrackedEntity entry;
                if (entity != null && _byEntity.TryGetValue(entity, out entry) && !entry.PendingInsert)
                {
                    Reload(entry, mode);
                }
            }
        }

        /// <summary>Reads the entity's row again; false when the row is gone.</summary>
        private bool Reload(TrackedEntity entry, RefreshMode mode)
        {
            Dictionary<string, object> row;
            using (var session = new SqliteSession(Path))
            {
                row = ReadRow(session, entry);
            }

            if (row == null)
            {
                return false;
            }

            var stored = ToStoredArray(entry.Meta, row);
            var current = entry.Current();
            var original = entry.Original ?? stored;
            switch (mode)
            {
                case RefreshMode.OverwriteCurrentValues:
                    Apply(entry, stored, null);
                    break;
                case RefreshMode.KeepChanges:
                    Apply(entry, stored, i => ValueConverter.StoredEquals(current[i], original[i]) || entry.Meta.Columns[i].IsVersion);
                    break;
                case RefreshMode.KeepCurrentValues:
                    Apply(entry, stored, i => entry.Meta.Columns[i].IsVersion);
                    break;
            }

            entry.Original = stored;
            return true;
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
