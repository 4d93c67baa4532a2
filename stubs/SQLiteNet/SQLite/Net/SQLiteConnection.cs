// Stand-in for SQLite.Net.SQLiteConnection (SQLite.Net-PCL), handed on to the served sqlite-net-pcl package's
// SQLite.SQLiteConnection. Queries, reads and plain SQL run in sqlite-net-pcl as they are; the calls that depend on
// the primary key (table creation, insert, replace, update, delete) read SQLite.Net's own PrimaryKey and
// AutoIncrement attributes here, since sqlite-net-pcl only knows its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SQLite.Net.Attributes;
using SQLite.Net.Interop;

namespace SQLite.Net
{
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(ISQLitePlatform platform, string databasePath, bool storeDateTimeAsTicks = true)
            : this(platform, databasePath, Interop.SQLiteOpenFlags.ReadWrite | Interop.SQLiteOpenFlags.Create, storeDateTimeAsTicks)
        {
        }

        public SQLiteConnection(ISQLitePlatform platform, string databasePath, Interop.SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks = true)
            : base(databasePath, (SQLite.SQLiteOpenFlags)(int)openFlags, storeDateTimeAsTicks)
        {
            Platform = platform;
        }

        public ISQLitePlatform Platform { get; private set; }

        /// <summary>Creates the table of <typeparamref name="T"/> if missing, else adds the columns it lacks.</summary>
        public int CreateTable<T>()
        {
            return CreateTable(typeof(T));
        }

        public int CreateTable<T>(Interop.CreateFlags createFlags)
        {
            return CreateTable(typeof(T));
        }

        public int CreateTable(Type type)
        {
            TableMapping map = GetMapping(type);
            TableMapping.Column pk = PrimaryKeyOf(map);
            bool autoIncrement = pk != null && IsAutoIncrement(pk);
            List<ColumnInfo> existing = GetTableInfo(map.TableName);
            if (existing.Count == 0)
            {
                IEnumerable<string> declarations = map.Columns.Select(c => c == pk
                    ? "\"" + c.Name + "\" " + Orm.SqlType(c, StoreDateTimeAsTicks, StoreTimeSpanAsTicks) + " primary key" + (autoIncrement ? " autoincrement" : string.Empty) + " not null"
                    : Orm.SqlDecl(c, StoreDateTimeAsTicks, StoreTimeSpanAsTicks));
                return Execute("create table if not exists \"" + map.TableName + "\"(\n" + string.Join(",\n", declarations) + ")");
            }

            int added = 0;
            foreach (TableMapping.Column column in map.Columns)
            {
                if (!existing.Any(e => string.Equals(e.Name, column.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    Execute("alter table \"" + map.TableName + "\" add column " + Orm.SqlDecl(column, StoreDateTimeAsTicks, StoreTimeSpanAsTicks));
                    added++;
                }
            }

            return added;
        }

        /// <summary>Inserts the row; an auto-increment key is left to SQLite and then set on <paramref name="obj"/>.</summary>
        public new int Insert(object obj)
        {
            if (obj == null)
            {
                return 0;
            }

            TableMapping map = GetMapping(obj.GetType());
            TableMapping.Column pk = PrimaryKeyOf(map);
            bool autoIncrement = pk != null && IsAutoIncrement(pk);
            TableMapping.Column[] columns = map.Columns.Where(c => !(autoIncrement && c == pk)).ToArray();
            int count = Execute(InsertSql("insert", map, columns), columns.Select(c => c.GetValue(obj)).ToArray());
            if (autoIncrement && count > 0)
            {
                long id = ExecuteScalar<long>("select last_insert_rowid()");
                pk.SetValue(obj, Convert.ChangeType(id, Nullable.GetUnderlyingType(pk.ColumnType) ?? pk.ColumnType));
            }

            return count;
        }

        /// <summary>Inserts the row, replacing any row with the same primary key.</summary>
        public new int InsertOrReplace(object obj)
        {
            if (obj == null)
            {
                return 0;
            }

            TableMapping map = GetMapping(obj.GetType());
            return Execute(InsertSql("insert or replace", map, map.Columns), map.Columns.Select(c => c.GetValue(obj)).ToArray());
        }

        public new int InsertAll(IEnumerable objects, bool runInTransaction = true)
        {
            return Each(objects, runInTransaction, Insert);
        }

        public int InsertOrReplaceAll(IEnumerable objects)
        {
            return Each(objects, true, InsertOrReplace);
        }

        /// <summary>Writes every column of the row with the primary key of <paramref name="obj"/>.</summary>
        public new int Update(object obj)
        {
            if (obj == null)
            {
                return 0;
            }

            TableMapping map = GetMapping(obj.GetType());
            TableMapping.Column pk = RequirePrimaryKey(map, "update");
            TableMapping.Column[] columns = map.Columns.Where(c => c != pk).ToArray();
            if (columns.Length == 0)
            {
                return 0;
            }

            string sql = "update \"" + map.TableName + "\" set " + string.Join(", ", columns.Select(c => "\"" + c.Name + "\" = ?")) + " where \"" + pk.Name + "\" = ?";
            return Execute(sql, columns.Select(c => c.GetValue(obj)).Concat(new[] { pk.GetValue(obj) }).ToArray());
        }

        /// <summary>Deletes the row with the primary key of <paramref name="objectToDelete"/>.</summary>
        public new int Delete(object objectToDelete)
        {
            TableMapping map = GetMapping(objectToDelete.GetType());
            TableMapping.Column pk = RequirePrimaryKey(map, "delete");
            return Execute("delete from \"" + map.TableName + "\" where \"" + pk.Name + "\" = ?", pk.GetValue(objectToDelete));
        }

        /// <summary>Deletes the row of <typeparamref name="T"/> with the given primary key.</summary>
        public new int Delete<T>(object primaryKey)
        {
            TableMapping map = GetMapping(typeof(T));
            TableMapping.Column pk = RequirePrimaryKey(map, "delete");
            return Execute("delete from \"" + map.TableName + "\" where \"" + pk.Name + "\" = ?", primaryKey);
        }

        private int Each(IEnumerable objects, bool runInTransaction, Func<object, int> write)
        {
            int count = 0;
            Action all = () =>
            {
                foreach (object obj in objects)
                {
                    count += write(obj);
                }
            };
            if (runInTransaction)
            {
                RunInTransaction(all);
            }
            else
            {
                all();
            }

            return count;
        }

        private static string InsertSql(string verb, TableMapping map, TableMapping.Column[] columns)
        {
            if (columns.Length == 0)
            {
                return verb + " into \"" + map.TableName + "\" default values";
            }

            return verb + " into \"" + map.TableName + "\"(" + string.Join(",", columns.Select(c => "\"" + c.Name + "\"")) + ") values (" + string.Join(",", columns.Select(c => "?")) + ")";
        }

        private static TableMapping.Column PrimaryKeyOf(TableMapping map)
        {
            return map.Columns.FirstOrDefault(c => c.PropertyInfo != null && c.PropertyInfo.IsDefined(typeof(Attributes.PrimaryKeyAttribute), true));
        }

        private static TableMapping.Column RequirePrimaryKey(TableMapping map, string operation)
        {
            TableMapping.Column pk = PrimaryKeyOf(map);
            if (pk == null)
            {
                throw new NotSupportedException("Cannot " + operation + " " + map.TableName + ": it has no PK");
            }

            return pk;
        }

        private static bool IsAutoIncrement(TableMapping.Column column)
        {
            return column.PropertyInfo != null && column.PropertyInfo.IsDefined(typeof(Attributes.AutoIncrementAttribute), true);
        }
    }
}
