// Part of the LINQ to SQL stand-in (no counterpart on the phone): the database's schema version, kept in a small
// table of its own.
using System;
using System.Linq;

namespace StandIn.DataLinq
{
    internal static class SchemaInfo
    {
        private const string Table = "__SchemaInfo";

        public static int Read(SqliteSession session)
        {
            if (!session.TableExists(Table))
            {
                return 0;
            }

            var row = session.Query("SELECT Version FROM \"" + Table + "\"").FirstOrDefault();
            return row == null || row["Version"] == null ? 0 : Convert.ToInt32(row["Version"]);
        }

        public static void Write(SqliteSession session, int version)
        {
            session.Execute("CREATE TABLE IF NOT EXISTS \"" + Table + "\" (Version INTEGER NOT NULL)");
            session.Execute("DELETE FROM \"" + Table + "\"");
            session.Execute("INSERT INTO \"" + Table + "\" (Version) VALUES (?)", (long)version);
        }
    }
}
