using System;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Account;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands.Account
{
    /// <summary>
    /// The command to get my profile.
    /// </summary>
    internal sealed class GetMyProfileCommand : JsonMusicClientCommand<Response<Profile>>
    {
        /// <summary>
        /// Gets a value indicating whether or not a country code is required
        /// </summary>
        internal override bool RequiresCountryCode
        {
            // The profile is fetched without a country code in the request.
            get { return false; }
        }

        /// <summary>
        /// The entry point to append to the uri.
        /// </summary>
        /// <param name="uri">Uri to be appended.</param>
        internal override void AppendUriPath(System.Text.StringBuilder uri)
        {
            // The relative path "me/" names the signed-in user, so no user id goes into the path.
            uri.Append("me/");
        }

        /// <summary>
        /// Processes the jsonObject response and casts data to strongly typed object,
        /// which is then returned to subscriber as response.Data.
        /// </summary>
        /// <param name="rawResponse">Json response</param>
        /// <returns>Strongly type object, populated by appropriate data extracted from jsonObject.</returns>
        internal override Response<Profile> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, Profile.FromJToken);
        }
    }
}
