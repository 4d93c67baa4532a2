namespace Nokia.Music.Features.Environment
{
	using System;
	using System.Globalization;

	using Nokia.Music.Features.Account;
	using Nokia.Music.Features.ClientSpecific;
	using Nokia.Music.Features.Utilities.Logging;
	using Nokia.Music.Features.Utilities.Timers;
	using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
	using Nokia.Music.Internal.Authorization;

	/// <summary>
	/// Holds the signed-in user's id, token, territory and language in memory and serves them to
	/// request signing through several narrow interfaces.
	/// </summary>
	public class AccountInfo : IAuthHeaderDataProvider, IUserIdProvider, ISetAccountInfo, IAccountInfo, IUserId, ICulture
	{
		private readonly IAnonAuthenticationHasher _anonAuthenticationHasher;

		/// <summary>
		/// Starts at DateTime.MinValue, so the first invalidation after a token is set always goes
		/// through.
		/// </summary>
		private DateTime _lastInvalidatedToken;

		/// <summary>
		/// Initialises a new instance of the <see cref="AccountInfo"/> class. 
		/// </summary>
		public AccountInfo(IAnonAuthenticationHasher anonAuthenticationHasher)
		{
			_anonAuthenticationHasher = anonAuthenticationHasher;

			// Default to the current UI language 
			Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant();
		}
		
		public OAuthToken Token { get; private set; }

		public string Id { get; private set; }

		public string Territory { get; private set; }

		public string Language { get; private set; }

		/// <summary>
		/// Gets the user token asynchronously.
		/// </summary>
		/// <returns>
		/// A Task object that returns the user token as a string.
		/// </returns>
		public System.Threading.Tasks.Task<string> GetUserTokenAsync()
		{
			// With no signed-in user this yields an empty string rather than null.
			return System.Threading.Tasks.Task.FromResult<string>(Token == null ? string.Empty : Token.BearerToken);
		}

		/// <summary>
		/// Hashing is handed to the injected hasher; the token is not involved.
		/// </summary>
		public string HashForTokenAuthentication(string data)
		{
			return _anonAuthenticationHasher.HashForAnonAuthentication(data);
		}

		/// <summary>
		/// Gets the user id asynchronously.
		/// </summary>
		/// <returns>
		/// A Task object that returns the user id as a string.
		/// </returns>
		public System.Threading.Tasks.Task<string> GetUserIdAsync()
		{
			// May complete with null until UpdateUser has been called.
			return System.Threading.Tasks.Task.FromResult(Id);
		}

		/// <summary>
		/// Invalidates the user token asynchronously.
		/// </summary>
		/// <returns>
		/// A Task object.
		/// </returns>
		public System.Threading.Tasks.Task InvalidateUserTokenAsync()
		{
			// Invalidation is throttled to at most once per minute, so a burst of failed requests
			// moves the expiry back by only one day, not once per request.
			if (Token != null && (ServerTime.UtcNow - _lastInvalidatedToken) > TimeSpan.FromMinutes(1))
			{
				Logger.Critical(this, "InvalidateUserTokenAsync: User token no longer valid - expiring now");
				// Moving the expiry a day earlier marks the token as expired while keeping the
				// token object itself.
				Token.Expiry = Token.Expiry.AddDays(-1);
				_lastInvalidatedToken = ServerTime.UtcNow;
			}

			return System.Threading.Tasks.Task.FromResult(0);
		}

		/// <summary>
		/// Updates the user information for the account
		/// </summary>
		/// <param name="userId">ID of the user logged in</param>
		/// <param name="token">Auth token for the user logged in</param>
		public void UpdateUser(string userId, OAuthToken token)
		{
			this.Id = userId;
			this.Token = token;
		}

		/// <summary>
		/// Updates the territory information for the account
		/// </summary>
		/// <param name="territory">Territory for the user logged in</param>
		public void UpdateTerritory(string territory)
		{
			this.Territory = territory;
		}	
	}
}
