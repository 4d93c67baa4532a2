// Part of the LINQ to SQL stand-in (no counterpart on the phone): one open connection to the database file, handed on
// to the served SQLite package (sqlite-net-pcl's connection and the SQLitePCL core it brings).
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using SQLitePCL;

namespace StandIn.DataLinq
{
    internal sealed class SqliteSession : IDisposable
    {
        private readonly SQLiteConnection _connection;
        private bool _inTransaction;

        public SqliteSession(string path)
        {
            var folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            try
            {
                _connection = new SQLiteConnection(new SQLiteConnectionString(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex, false));
            }
            catch (SQLiteException ex)
            {
                throw new SqliteStoreException(ex.Message, ex);
            }

            raw.sqlite3_busy_timeout(_connection.Handle, 10000);

            // The rollback journal in memory: the phone's database is one file, and a journal file beside it would be
            // counted as another database by code that lists the database files (024 RadioDataContextFactory).
            _connection.ExecuteScalar<string>("PRAGMA journal_mode=MEMORY");
        }

        public void Begin()
        {
            Execute("BEGIN IMMEDIATE");
            _inTransaction = true;
        }

        public void Commit()
        {
            Execute("COMMIT");
            _inTransaction = false;
        }

        public void Rollback()
        {
            if (_inTransaction)
            {
                _inTransaction = false;
                Execute("ROLLBACK");
            }
        }

        public long LastInsertId
        {
            get { return raw.sqlite3_last_insert_rowid(_connection.Handle); }
        }

        public int Execute(string sql, params object[] args)
        {
            int changes = 0;
            Run(sql, args, null);
            changes = raw.sqlite3_changes(_connection.Handle);
            return changes;
        }

        public List<Dictionary<string, object>> Query(string sql, params object[] args)
        {
            var rows = new List<Dictionary<string, object>>();
            Run(sql, args, rows);
            return rows;
        }

        public bool TableExists(string table)
        {
            return Query("SELECT name FROM sqlite_master WHERE type = 'table' AND name = ?", table).Count > 0;
        }

        public HashSet<string> ColumnsOf(string table)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var row in Query("PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")"))
            {
                names.Add((string)row["name"]);
            }

            return names;
        }

        private void Run(string sql, object[] args, List<Dictionary<string, object>> rows)
        {
            var db = _connection.Handle;
            sqlite3_stmt stmt;
            var rc = raw.sqlite3_prepare_v2(db, sql, out stmt);
            if (rc != raw.SQLITE_OK)
            {
                throw new SqliteStoreException(raw.sqlite3_errmsg(db).utf8_to_string() + " [" + sql + "]");
            }

            try
            {
                for (var i = 0; args != null && i < args.Length; i++)
                {
                    Bind(stmt, i + 1, args[i]);
                }

                while (true)
                {
                    rc = raw.sqlite3_step(stmt);
                    if (rc == raw.SQLITE_DONE)
                    {
                        break;
                    }

                    if (rc != raw.SQLITE_ROW)
                    {
                        throw new SqliteStoreException(raw.sqlite3_errmsg(db).utf8_to_string() + " [" + sql + "]");
                    }

                    if (rows != null)
                    {
                        rows.Add(ReadRow(stmt));
                    }
                }
            }
            finally
            {
                raw.sqlite3_finalize(stmt);
            }
        }

        private static void Bind(sqlite3_stmt stmt, int index, object value)
        {
            if (value == null)
            {
                raw.sqlite3_bind_null(stmt, index);
            }
            else if (value is long)
            {
                raw.sqlite3_bind_int64(stmt, index, (long)value);
            }
            else if (value is int)
            {
                raw.sqlite3_bind_int64(stmt, index, (int)value);
            }
            else if (value is double)
            {
                raw.sqlite3_bind_double(stmt, index, (double)value);
            }
            else if (value is byte[])
            {
                raw.sqlite3_bind_blob(stmt, index, (byte[])value);
            }
            else
            {
                raw.sqlite3_bind_text(stmt, index, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        private static Dictionary<string, object> ReadRow(sqlite3_stmt stmt)
        {
            var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var count = raw.sqlite3_column_count(stmt);
            for (var i = 0; i < count; i++)
            {
                var name = raw.sqlite3_column_name(stmt, i).utf8_to_string();
                object value;
                switch (raw.sqlite3_column_type(stmt, i))
                {
                    case raw.SQLITE_INTEGER:
                        value = raw.sqlite3_column_int64(stmt, i);
                        break;
                    case raw.SQLITE_FLOAT:
                        value = raw.sqlite3_column_double(stmt, i);
                        break;
                    case raw.SQLITE_TEXT:
                        value = raw.sqlite3_column_text(stmt, i).utf8_to_string();
                        break;
                    case raw.SQLITE_BLOB:
                        value = raw.sqlite3_column_blob(stmt, i).ToArray();
                        break;
                    default:
                        value = null;
                        break;
                }

                row[name] = value;
            }

            return row;
        }

        public void Dispose()
        {
            try
            {
                Rollback();
            }
            finally
            {
                _connection.Dispose();
            }
        }
    }
}
