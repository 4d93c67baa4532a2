using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Private.Types.Account
{
    /// <summary>
    /// Represents the urls used when acquiring a subscription
    /// </summary>
    public class AcquireSubscriptionUrl
    {
        /// <summary>
        /// Gets or sets the start URL.
        /// </summary>
        /// <value>
        /// The start URL.
        /// </value>
        public string StartUrl { get; set; }

        /// <summary>
        /// Gets or sets the end URL.
        /// </summary>
        /// <value>
        /// The end URL.
        /// </value>
        public string EndUrl { get; set; }

        /// <summary>
        /// Creates from J token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="settings">The settings.</param>
        public static AcquireSubscriptionUrl FromJToken(JToken token, IMusicClientSettings settings = null)
        {
            // Missing "start" or "complete" keys leave the matching URL null; settings is not
            // used.
            return new AcquireSubscriptionUrl
            {
                StartUrl = token.Value<string>("start"),
                EndUrl = token.Value<string>("complete")
            };
        }
    }

    /// <summary>
    /// Represents registered devices
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is device registered.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is device registered; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeviceRegistered { get; set; }

        /// <summary>
        /// Creates from J token.
        /// </summary>
        /// <param name="token">The token.</param>
        internal static Device FromJToken(JToken token)
        {
            // A null token gives a null device rather than an empty one.
            if (token == null) return null;

            // Registration is read from "registeredfor"; a missing value means not registered.
            var registeredFor = token.Value<string>("registeredfor");

            // Only "unlimitedmusic", in any letter case, marks the device as registered; any other
            // value yields false.
            return new Device
            {
                Id = token.Value<string>("id"),
                IsDeviceRegistered = registeredFor != null && registeredFor.Equals("unlimitedmusic", StringComparison.OrdinalIgnoreCase)
            };
        }
    }

    /// <summary>
    /// Represents the basic profile of the user
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>
        /// The gender.
        /// </value>
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets the locale.
        /// </summary>
        /// <value>
        /// The locale.
        /// </value>
        public string Locale { get; set; }

        /// <summary>
        /// The user's picture and the sign-in provider the account belongs to.
        /// </summary>
        public System.Uri Image { get; set; }

        public string Provider { get; set; }

        /// <summary>
        /// Creates from j token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="settings">The settings.</param>
        internal static Profile FromJToken(JToken token, IMusicClientSettings settings)
        {
            // The user id sits at the top level, while the other profile fields are nested under
            // "items".
            var profile = new Profile { Id = token.Value<string>("userid") };

            var items = token.Value<JToken>("items");

            // Without an "items" object the profile keeps only its id and the other fields stay
            // null.
            if (items != null)
            {
                profile.Name = items.Value<string>("name");
                profile.EmailAddress = items.Value<string>("email");
                profile.Gender = items.Value<string>("gender");
                profile.Locale = items.Value<string>("locale");
                profile.Image = Nokia.Music.Internal.Parsing.ParseHelper.ParseUri(items.Value<string>("image"));
                profile.Provider = items.Value<string>("provider");
            }
            
            return profile;
        }
    }
}
