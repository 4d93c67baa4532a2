using System;
using System.Collections.Generic;

namespace SQLite
{
    /// <summary>
    /// Represents the result of a CreateTable call on a SQLiteConnection.
    /// </summary>
    public class CreateTablesResult
    {
        /// <summary>
        /// Gets a dictionary of the result of the create table calls where the 
        /// key is the name of the Type supplied and the value is the SQLiteConnection.CreateTableResult.
        /// </summary>
        public Dictionary<Type, int> Results { get; private set; }

        /// <summary>
        /// Only this assembly creates it. Results starts empty, so readers never get null, and each
        /// Type appears at most once.
        /// </summary>
        internal CreateTablesResult()
        {
            Results = new Dictionary<Type, int>();
        }
    }
}
