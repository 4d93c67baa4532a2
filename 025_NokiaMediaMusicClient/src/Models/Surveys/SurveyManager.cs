using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Utilities.Phone.Tasks;

namespace Nokia.Media.MusicClient.Models.Surveys
{
    /// <summary>
    /// A manager for launching surveys - if enabled.
    /// </summary>
    public class SurveyManager : ISurveyManager
    {
        /// <summary>
        /// Gets or sets the player model.
        /// </summary>
        /// <value>
        /// The player model.
        /// </value>
        [Inject]
        public IPlayerModel PlayerModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the surveys setting instance.
        /// </summary>
        /// <value>
        /// The surveys settings.
        /// </value>
        [Inject]
        public ISurveysSettings SurveysSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the phone tasks.
        /// </summary>
        /// <value>
        /// The phone tasks.
        /// </value>
        [Inject]
        public IPhoneTasks PhoneTasks
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether [is survey enabled].
        /// </summary>
        /// <returns>
        /// True or false as to whether the survey is enabled.
        /// </returns>
        public bool IsSurveyEnabled()
        {
            // Surveys are always disabled here, so callers never reach LaunchSurvey through this
            // check.
            return false;
        }

        /// <summary>
        /// Launches the survey.
        /// </summary>
        public void LaunchSurvey()
        {
        }
    }
}
