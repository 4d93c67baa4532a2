/*
 * Navigates to the feedback page.
 */
namespace GarvaTo.Features
{
    public interface INpsLauncher
    {
        void GoToFeedbackPage();
    }
}
