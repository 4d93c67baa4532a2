/*
 * Marks local data as upgraded with a directory named after the data version number.
 * InitialiseCore checks for that directory and, when it is missing, logs and creates it, so the
 * upgrade step runs once per version; it returns true either way.
 */
using System;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.SoftwareUpdate
{
    public class DataUpgrader : InitialisableLockBase, IDataUpgrader
    {
		private readonly IFileOperations _fileOperations;

		public DataUpgrader(IFileOperations fileOperations, IDispatcher dispatcher) : base(dispatcher)
        {
			_fileOperations = fileOperations;
        }
			
		protected override async System.Threading.Tasks.Task<bool> InitialiseCore()
		{

			bool alreadyUpgraded = await _fileOperations.DirectoryExistsAsync (DataUpgradeSettings.DataVersionFolder);
            
			if (!alreadyUpgraded)
            {
                await PerformUpgradeAsync();
            }

			return true;
		}
			

		private async System.Threading.Tasks.Task PerformUpgradeAsync()
        {
			Logger.Debug (this, "DATA UPGRADE REQUIRED! New version is {0}", DataUpgradeSettings.DataVersionFolder);
			await _fileOperations.CreateDirectoryIfDoesntExistAsync(DataUpgradeSettings.DataVersionFolder);
        }
    }

    public static class DataUpgradeSettings
    {
		/// <summary>
		/// Raising this number changes the marker folder name, so installs without the new folder
		/// run the upgrade again.
		/// </summary>
		private const int CurrentVersionNumber = 1;

		public static string DataVersionFolder
        {
			get{return CurrentVersionNumber.ToString();}
        }
    }
}
