/*
 * Base class for service views whose response carries named "slots", each parsed by an action that
 * a subclass registers in SlotParseMappings. FromJToken walks the slots and skips any whose
 * content reports an error. It routes the rest to the matching action, and logs and continues past
 * any slot that throws. CreateQueryParams turns the Exclusivity and Overrides markets into request
 * parameters.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Internal;

namespace Nokia.Music.Private.Views
{
    public abstract class View
    {
        internal abstract string ViewPath { get; }
        /// <summary>
        /// Keyed by slot name; subclasses set it, and only Populate reads it.
        /// </summary>
        protected Dictionary<string, Action<JToken>> SlotParseMappings { private get; set; }
        /// <summary>
        /// The exclusivity markets this request will use when making a service request.
        /// </summary>
        public string[] Exclusivity { get; set; }

        /// <summary>
        /// The override markets this request will use when making a service request.
        /// </summary>
        public string[] Overrides { get; set; }

        public DateTime? ServerUtcTime { get; internal set; }

        public string UserId { get; protected set; }
      
        /// <summary>
        /// Creates a View object from the response JToken content.
        /// </summary>
        /// <param name="content">JToken content decoded from the REST response.</param>
        /// <param name="settings">OBSOLETE: This argument is no longer used.</param>
        public View FromJToken(JToken content, IMusicClientSettings settings = null)
        {
            JToken slots = content.Value<JToken>("slots");

            if (slots != null)
            {
                foreach (JToken slot in slots)
                {
                    // Set before the try so that a failure while reading the slot name itself is
                    // still logged, with an empty name.
                    var name = string.Empty;
                    try
                    {
                        name = slot.Value<string>("slot");
                        var slotContent = slot.Value<JToken>("content");

                        Populate(name, slotContent);
                    }
                    catch (Exception ex)
                    {
                        // A bad slot is logged with its name and does not stop the remaining slots
                        // from being parsed.
                        DebugLogger.Instance.WriteException(ex,
                            new KeyValuePair<string, string>("slotName", name));
                    }
                }
            }

            // Returns the same instance so calls can be chained; with no "slots" key nothing
            // changes.
            return this;
        }

        private void Populate(string name, JToken slotContent)
        {
            string slotError;
            // A JObject content with an "error" string is only logged, so its mapping never runs.
            if ((slotContent is JObject) && (slotError = slotContent.Value<string>("error")) != null)
            {
                DebugLogger.Instance.WriteLog("{0} slot {1} contains error: {2}", this.GetType().Name, name, slotError);
            }
            else if ((this.SlotParseMappings != null) && this.SlotParseMappings.ContainsKey(name))
            {
                // Slot names with no registered mapping are ignored.
                this.SlotParseMappings[name].Invoke(slotContent);
            }
        }

        /// <summary>
        /// Emits one "excl" pair per Exclusivity entry, then one "override" pair per Overrides
        /// entry, each through AddIfNotNull; a null array adds nothing.
        /// </summary>
        internal virtual List<KeyValuePair<string, string>> CreateQueryParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>();

            if (this.Exclusivity != null)
            {
                foreach (var market in this.Exclusivity)
                {
                    queryParams.AddIfNotNull("excl", market);
                }
            }

            if (this.Overrides != null)
            {
                foreach (var market in this.Overrides)
                {
                    queryParams.AddIfNotNull("override", market);
                }
            }

            return queryParams;
        }

        /// <summary>
        /// Hands the token to NamedItemListJsonProcessor, which reads the list under "items" unless
        /// another name is given.
        /// </summary>
        internal List<T> ParseNamedList<T>(JToken token, MusicClientCommand.JTokenConversionDelegate<T> converter, string name = "items", IMusicClientSettings settings = null)
        {
            return new NamedItemListJsonProcessor().ParseList<T>(token, name, converter, settings);
        }
    }
}
