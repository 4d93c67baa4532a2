/*
 * Maps a response to an error state, checking cases in order so that the first match wins.
 */
namespace Nokia.Music.Features.Extensions
{
	using Nokia.Music.Features.Player;
	using Nokia.Music.Features.Utilities.Timers;

	public static class ResponseExtensions
	{
		public static ErrorState AsGarvaToError(this Response response)
		{
			if (response.Succeeded)
			{
				return ErrorState.None;
			}

			if (response.Error is NetworkUnavailableException)
			{
				return ErrorState.NotConnected;
			}

			if (response.RequestTimedOut || response.Error is NetworkLimitedException)
			{
				return ErrorState.LimitedConnectivity;
			}

			// A send failure counts as an SSL error only if the server time is judged wrong;
			// otherwise it becomes ServiceIssue.
			if (response.Error is SendFailureException && SslExtensions.IsCurrentDateIncorrect(ServerTime.UtcNow))
			{
				return ErrorState.SslError;
			}

			return ErrorState.ServiceIssue;
		}
	}
}
