namespace Nokia.Music.Types
{
    using System;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Represents a user event
    /// </summary>
    public class UserEventEntity
    {
        /// <summary>
        /// Gets or sets the id of the user event
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the user event
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Generates a JToken that represents this UserEventEntity
        /// </summary>
        /// <returns>JToken representation of this UserEventEntity</returns>
        public JToken ToJToken()
        {
            // At least one of Id or Name must be set, because a JSON object with neither would not
            // identify the event.
            if (string.IsNullOrEmpty(Id) && string.IsNullOrEmpty(Name))
            {
                throw new InvalidOperationException("UserEventEntity must have an Id or Name.");
            }

            JObject jTokenObject = new JObject();

            // Empty values are left out instead of being written as empty strings.
            if (!string.IsNullOrEmpty(Id))
            {
                jTokenObject.Add("id", Id);
            }

            if (!string.IsNullOrEmpty(Name))
            {
                jTokenObject.Add("name", Name);
            }

            return jTokenObject;
        }
    }
}
