using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Music.Types;
using Nokia.Music;
using GarvaTo.Features.Account.Accounts;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Account.Anon
{
	/// <summary>
	/// Serialises token requests with a single-slot semaphore so concurrent callers never race on
	/// the cached token file.
	/// </summary>
	public sealed class AnonAccountModel : IAnonAccountModel
	{
		private const string SerializedAnonUserFilename = "AnonUser.dat";

		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

		public AnonAccountModel(IMusicClient apiClient, ISerialiser serialiser)
		{
			ApiClient = apiClient;
			Serialiser = serialiser;
		}

		private IMusicClient ApiClient { get; set; }

		private ISerialiser Serialiser { get; set; }

		public bool AnonymousUsageBlocked { get; private set; }

		public async Task<IAccountInfo> TryGetCachedAnonymousUserAsync()
		{
			return await TryGetCachedAnonymousUserCoreAsync();
		}

		/// <summary>
		/// Contacts the server to get an identity for the Anon account.
		/// The refresh token present in the request parameters will be used to get an Access Token.
		/// If there is no refresh token in the request parameters the cached refresh token will be used, followed by no refresh token.
		/// </summary>
		/// <param name="requestParameters">The request parameters to use for the token request.</param>
		/// <param name="refreshOnlyRequest">true if a only refresh token will be requested.
		/// This means that there no access token will be requested, and the request parameters scopes will be ignored.</param>
		public async Task<IAccountInfo> GetAnonUserDetailsAsync(AnonUserRequestParameters requestParameters, bool refreshOnlyRequest = false)
		{
			try
			{
				AnonAccountInfo anonUser = null;
				// Waiting inside the try means a failed wait would still call Release in finally.
				await _semaphore.WaitAsync();

				// Mutates the caller's parameters: fills RefreshToken from the cache when none was
				// given.
				await GetRefreshTokenFromCacheAsync(requestParameters);

				Nokia.Music.Types.Scope scopeRequested = refreshOnlyRequest ? Scope.None : Scope.AllAnonScopes;

				Response<TokenResponse> response = await ApiClient.GetAnonAccountAsync(scopeRequested, requestParameters, ignoreScopesForRefresh: false);
				if(response.Succeeded)
				{
					TokenResponse tokenResponse = response.Result;

					if(scopeRequested != tokenResponse.Scopes)
					{
						Logger.Warning(this, "Scope mismatch. Requested:'{0}' Actual:'{1}'", scopeRequested, tokenResponse.Scopes);
					}

					// Expiry is based on server time; for example ExpiresIn of 3600 gives expiry
					// one hour after the current server time.
					DateTime expiryDateTime = ServerTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn);

					anonUser = new AnonAccountInfo
					{
						Id = tokenResponse.UserId.ToString(),
						Token = new OAuthToken
						{
							BearerToken = tokenResponse.AccessToken,
							Expiry = expiryDateTime,
							RefreshToken = tokenResponse.RefreshToken
						},
						Territory = tokenResponse.Territory
					};

					Logger.Critical(this, "Token call returned new token. Expires:{0:s} Now:{1:s}", anonUser.Token.Expiry, ServerTime.UtcNow);

					await Serialiser.SaveAsync(SerializedAnonUserFilename, anonUser);
				}
				else
				{
					var apiException = response.Error as ApiCallFailedException;
					if(apiException != null
						&& apiException.StatusCode == HttpStatusCode.Conflict)
					{
						// A conflict with a refresh token means the token was rejected; without
						// one, the anonymous account is blocked from further use.
						if(refreshOnlyRequest || !string.IsNullOrEmpty(requestParameters.RefreshToken))
						{
							Logger.Warning(this, "Conflict response from Anon Account request - Refresh token rejected");
							await ClearAnonUserAsync();
						}
						else
						{
							Logger.Warning(this, "Conflict response from Anon Account request - anonymous account has already been merged with full account");
							await ClearAnonUserAsync();
							AnonymousUsageBlocked = true;							
						}
					}
					else
					{
						// Other failures fall back to the cached user so the app can keep working
						// offline.
						anonUser = await TryGetCachedAnonymousUserCoreAsync();
						if(anonUser != null && apiException != null)
						{
							// With no HTTP status the request never reached the server, so the
							// cached token is marked expired a day ago to force a refresh on the
							// next call.
							if(apiException.StatusCode == null)
							{
								anonUser.Token.Expiry = ServerTime.UtcNow.AddDays(-1);
								await Serialiser.SaveAsync(SerializedAnonUserFilename, anonUser);
							}
						}
					}
				}

				return anonUser;
			}
			finally
			{
				_semaphore.Release();
			}
		}

		/// <summary>
		/// Retrieves the cached user refresh token if the request parameters RefreshToken is null.
		/// </summary>
		/// <param name="requestParameters">The request parameters which may require the refresh token. (No return value needed.)</param>
		private async Task GetRefreshTokenFromCacheAsync(AnonUserRequestParameters requestParameters)
		{
			// if not overriden by an old refresh token that has been merged with a user
			if(requestParameters.RefreshToken == null)
			{
				AnonAccountInfo existingUser = await TryGetCachedAnonymousUserCoreAsync();
				if(existingUser != null && existingUser.Token != null)
				{
					requestParameters.RefreshToken = existingUser.Token.RefreshToken;
				}
			}
		}

		public async Task ClearAnonUserAsync()
		{
			await Serialiser.DeleteAsync(SerializedAnonUserFilename);
		}

		/// <summary>
		/// Returns null when the file is missing or cannot be loaded.
		/// </summary>
		private async Task<AnonAccountInfo> TryGetCachedAnonymousUserCoreAsync()
		{
			if(await Serialiser.ExistsAsync(SerializedAnonUserFilename))
			{
				try
				{
					return await Serialiser.LoadAsync<AnonAccountInfo>(SerializedAnonUserFilename);
				}
				catch
				{
					// Couldn't load, return null.
				}
			}

			return null;
		}
	}
}
