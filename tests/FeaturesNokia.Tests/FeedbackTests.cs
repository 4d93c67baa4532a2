using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.ViewModels.Settings;
using Xunit;

namespace FeaturesNokia.Tests
{
    public sealed class FeedbackTests
    {
        [Fact]
        public async Task FeedbackIsSentOnceAfterARatingAndOnlyWithAValidAllowedEmail()
        {
            var sent = new RecordingNpsAnalytics();
            var feedback = new NpsViewModel(sent) { AllowEmail = true, Email = "not an address", Comments = "Great mixes" };

            Assert.False(feedback.SubmitNpsCommand.CanExecute());
            feedback.Rating = 8;
            Assert.True(feedback.SubmitNpsCommand.CanExecute());

            await feedback.SubmitNpsCommand.ExecuteAsync();
            await feedback.SubmitNpsCommand.ExecuteAsync();

            Assert.Equal(new[] { "8|Great mixes|" }, sent.Submissions);
            Assert.True(feedback.NpsSent);
            Assert.False(feedback.SubmitNpsCommand.CanExecute());
        }

        private sealed class RecordingNpsAnalytics : INPSAnalyticsCollector
        {
            public List<string> Submissions { get; } = new List<string>();

            public void Submit(int score, string comments, string email)
            {
                this.Submissions.Add(score + "|" + comments + "|" + email);
            }
        }
    }
}
