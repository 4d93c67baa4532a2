namespace Nokia.Media.AudioAgent.Core.Data
{
	using System;
	using System.Collections.Generic;
	using Microsoft.Phone.Data.Linq;

	/// <summary>
	/// All concrete classes that generate database updates should extend this class
	/// </summary>
	internal abstract class DatabaseSchemaUpdate
	{
		/// <summary>
		/// Static, so it lasts for the whole process and is shared by every update step; a table
		/// added by one step is skipped by all later steps in the same run.
		/// </summary>
		private static readonly IList<Type> TablesAddedThisSession = new List<Type>(); 

		private DatabaseSchemaUpdater updater;

		/// <summary>
		/// Gets the version number of the database after the update has completed
		/// </summary>
		public abstract int VersionAfterUpdate { get; }
		
		/// <summary>
		/// Performs the schema updates followed by the data updates.
		/// </summary>
		/// <param name="radioContext">The radio context</param>
		public void PerformUpdates(RadioDataContext radioContext)
		{
			// A fresh updater per step, because each step ends by executing its own schema changes
			// and setting its own version.
			this.updater = radioContext.CreateDatabaseSchemaUpdater();

			this.PerformSchemaUpdates();
			// The version is written in the same Execute as the schema changes, so schema and
			// version number move together.
			this.updater.DatabaseSchemaVersion = this.VersionAfterUpdate;			
			this.updater.Execute();

			// Data updates run only after Execute, because they need the new tables to exist in
			// the database.
			this.PerformDataUpdates(radioContext);
			radioContext.SubmitChanges();
		}

		/// <summary>
		/// Adds a column to the database update schema
		/// </summary>
		/// <typeparam name="T">The reference class for the column to add</typeparam>
		/// <param name="propertyName">The column to add</param>
		protected void AddColumn<T>(string propertyName)
			where T : class
		{
			// Columns on a table created this session are skipped, since AddTable already creates
			// every mapped column and adding one again would fail.
			if (!TablesAddedThisSession.Contains(typeof(T)))
			{
				this.updater.AddColumn<T>(propertyName);
			}
		}

		/// <summary>
		/// Adds a table to the database update schema
		/// </summary>
		/// <typeparam name="T">The table type</typeparam>
		protected void AddTable<T>()
			where T : class
		{
			var type = typeof(T);
			if (!TablesAddedThisSession.Contains(type))
			{
				this.updater.AddTable<T>();
				
				// Sometimes we need to add a table for our data migration, if we do that then don't carry on adding it. That would be wasteful.
				TablesAddedThisSession.Add(type);
			}
		}

		/// <summary>
		/// Performs the data updates to transition from the previous database version to the latest database version.
		/// </summary>
		/// <param name="radioContext">The instance of the <see cref="RadioDataContext"/> used for executing the updates</param>
		protected virtual void PerformDataUpdates(RadioDataContext radioContext)
		{
		}

		/// <summary>
		/// Performs the schema updates to transition from the previous database version to the latest database version.
		/// </summary>
		protected virtual void PerformSchemaUpdates()
		{
		}
	}
}
