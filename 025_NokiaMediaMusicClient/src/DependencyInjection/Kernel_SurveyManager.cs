using Microsoft.Xna.Framework.Media;
using Nokia.Media.MusicClient.Models.Surveys;
using Nokia.Music.Features;
using Nokia.Music.Types;
using Nokia.Music;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_SurveyManager

	/// <summary>
	/// Holds one shared ISurveyManager, wired through properties after creation.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_SurveyManager
    {
		private static ISurveyManager _SurveyManager;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for SurveyManager.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of SurveyManager (ISurveyManager).</returns>
        public static ISurveyManager Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (null != _SurveyManager)
            {
                return _SurveyManager;
            }
            SurveyManager instance;
            lock(typeof(ISurveyManager))
            {
                // Checked again under the lock, so only one SurveyManager is created.
                if (null != _SurveyManager)
                {
                    return _SurveyManager;
                }
                // Stored before its properties are set, so a dependency that asks for
                // ISurveyManager receives this instance instead of recursing.
                instance = new SurveyManager();
                _SurveyManager = instance;
            }

				// Set outside the lock. Another thread may get the manager before these three
				// properties are set.
				instance.PlayerModel = Kernel_PlayerModel.Get(depth + 1);
				instance.SurveysSettings = Kernel_SurveysSettings.Get(depth + 1);
				instance.PhoneTasks = Kernel_PhoneTasks.Get(depth + 1);
            return _SurveyManager;
        }
		
		/// <summary>
        /// Removes the single instance of ISurveyManager from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get creates and wires a new manager.
            _SurveyManager = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of SurveyManager (ISurveyManager).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future ISurveyManager injections.</param>
        public static void Rebind(ISurveyManager value)
        {
            _SurveyManager = value;
        }
        #endregion
    }
#endregion
}
