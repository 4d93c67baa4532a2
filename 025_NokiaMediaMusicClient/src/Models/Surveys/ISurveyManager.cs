/*
 * Contract to test whether a survey is enabled and to launch it.
 */
namespace Nokia.Media.MusicClient.Models.Surveys
{
    public interface ISurveyManager
    {
        bool IsSurveyEnabled();
        void LaunchSurvey();
    }
}
