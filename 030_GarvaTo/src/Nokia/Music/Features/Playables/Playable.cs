namespace Nokia.Music.Features.Playables
{

    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Base class for playable types
    /// </summary>
    /// <typeparam name="T">The underlying playable entity data</typeparam>
    public abstract class Playable<T> : IPlayable, IEquatable<IPlayable>
    {

        /// <summary>
        /// These keys are the serialized shape read by Parse and PeekHandler, so renaming one stops
        /// previously written payloads from parsing.
        /// </summary>
        private const string HandlerKey = "Handler";
        private const string AttributesKey = "Attributes";
        private const string DataKey = "Data";
        private const string NameKey = "Name";

        /// <summary>
        /// Builds the JSON data payload
        /// </summary>
        /// <returns>A <see cref="JObject"/> representing the data</returns>
        protected abstract JObject BuildData();

        /// <summary>
        /// Builds the JSON attributes payload
        /// </summary>
        /// <returns>A <see cref="JObject"/> representing the attributes</returns>
        protected abstract JObject BuildAttributes();

        /// <summary>
        /// Builds the JSON attributes payload used in for equality comparisons.
        /// </summary>
        /// <returns>A <see cref="JObject"/> representing the attributes</returns>
        protected abstract JObject BuildEqualityAttributes();

        /// <summary>
        /// Parses the JSON data paylod
        /// </summary>
        /// <param name="json">The serialized data</param>
        protected abstract void ParseData(JObject json);

        /// <summary>
        /// Parses the JSON attribues paylod
        /// </summary>
        /// <param name="json">The serialized attributes</param>
        protected abstract void ParseAttributes(JObject json);

        /// <summary>
        /// Initializes a new instance of the <see cref="Playable{T}"/> class
        /// </summary>
        protected Playable(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Playable{T}"/> class
        /// </summary>
        /// <param name="json">The serialized data</param>
        protected Playable(JObject json)
        {
            // Parse calls the abstract ParseAttributes and ParseData from here, before any derived
            // constructor body runs, so overrides must not depend on state that body sets.
            this.Parse(json);
        }

        /// <summary>
        /// Gets the underlying data describing the playable
        /// </summary>
        public T Data { get; protected set; }

        /// <summary>
        /// Gets the playable handler type name
        /// </summary>
        public string Handler
        {
            get
            {
                // The simple type name without namespace: for T = string the handler would be
                // "String".
                return typeof(T).Name;
            }
        }

        /// <summary>
        /// Gets or sets the name of the playable
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Converts the playable into JSON
        /// </summary>
        /// <returns>A <see cref="JObject"/> representing the playable</returns>
        public JObject ToJson()
        {
            // Key insertion order fixes the compact string form, which ToString relies on.
            return new JObject
                       {
                           { NameKey, new JValue(this.Name) },
                           { HandlerKey, new JValue(this.Handler) },
                           { AttributesKey, this.BuildAttributes() },
                           { DataKey, this.BuildData() }
                       };
        }

        /// <summary>
        /// Converts the playable into JSON used in equality comparisons.
        /// </summary>
        /// <returns>A <see cref="JObject"/> representing the playable</returns>
        private JObject ToEqualityJson()
        {
            // Uses BuildEqualityAttributes in place of BuildAttributes, so attributes left out
            // there do not affect Equals.
            return new JObject
            {
                { NameKey, new JValue(this.Name) },
                { HandlerKey, new JValue(this.Handler) },
                { AttributesKey, this.BuildEqualityAttributes() },
                { DataKey, this.BuildData() }
            };
        }

        /// <summary>
        /// Compares two playable entities
        /// </summary>
        /// <param name="other">The playable to compare with</param>
        /// <returns>True if they are equal, false otherwise</returns>
        public bool Equals(IPlayable other)
        {
            // Ordinal comparison of compact JSON, so two playables match only if their builders
            // emit the same keys in the same order with the same values. Any IPlayable can compare
            // equal; the Handler key is what keeps different T apart.
            return other != null && string.Equals(other.ToEqualityString(), this.ToEqualityString(), StringComparison.Ordinal);
        }

        /// <summary>
        /// Peek at a serialised payable to check which handler will parse it
        /// </summary>
        /// <param name="json">The serialised payload to parse</param>
        /// <returns>Which handler should be called to parse it</returns>
        public static string PeekHandler(JObject json)
        {
            // A payload without a Handler key gives null here.
            return json.Value<string>(HandlerKey);
        }

        /// <summary>
        /// Parses the JSON playable
        /// </summary>
        /// <param name="json">The serialized data</param>
        private void Parse(JObject json)
        {
            // A missing Handler key reads as null and never matches a type name, so it throws too.
            if (json.Value<string>(HandlerKey) != this.Handler)
            {
                throw new InvalidOperationException();
            }

            this.Name = json.Value<string>(NameKey);
            // A missing Attributes or Data key passes null to the parse methods, which must handle
            // it.
            this.ParseAttributes(json.Value<JObject>(AttributesKey));
            this.ParseData(json.Value<JObject>(DataKey));
        }

        /// <summary>
        /// Converts the playable into JSON
        /// </summary>
        /// <returns>A <see cref="JObject"/> representing the playable</returns>
        public override string ToString()
        {
            return this.ToJson().ToString(Formatting.None);
        }

        /// <summary>
        /// Converts the playable into JSON used in equality comparisons.
        /// </summary>
        /// <returns>A <see cref="JObject"/> representing the playable</returns>
        public string ToEqualityString()
        {
            return this.ToEqualityJson().ToString(Formatting.None);
        }

        /// <summary>
        /// Gets the hash base on the strings representation
        /// </summary>
        /// <returns>A unique hashcode for the playable</returns>
        public override int GetHashCode()
        {
            // Rebuilds the equality JSON, attributes and data, on every call.
            return this.ToEqualityString().GetHashCode();
        }

        /// <summary>
        /// Compares with another playable undertyping object
        /// </summary>
        /// <param name="obj">The playable to compare</param>
        /// <returns>True if the playables are equals</returns>
        public override bool Equals(object obj)
        {
            // Accepts any IPlayable implementation, not only Playable<T>.
            var playable = obj as IPlayable;
            if (playable == null)
            {
                return false;
            }

            return this.Equals(playable);
        }

        /// <summary>
        /// Compares playables for equality
        /// </summary>
        /// <param name="a">The left playable</param>
        /// <param name="b">The right playable</param>
        /// <returns>True if the two playables are equal, false otherwise</returns>
        public static bool operator ==(Playable<T> a, Playable<T> b)
        {
            // Object.Equals avoids re-entering this operator. Two nulls are equal; a single null
            // operand gives false.
            if (Object.Equals(a, null) || Object.Equals(b, null))
            {
                return Object.Equals(a, null) && Object.Equals(b, null);
            }

            return a.Equals(b);
        }

        /// <summary>
        /// Compares playables for inequality
        /// </summary>
        /// <param name="a">The left playable</param>
        /// <param name="b">The right playable</param>
        /// <returns>True if the two playables are not equal, false otherwise</returns>
        public static bool operator !=(Playable<T> a, Playable<T> b)
        {
            // Plain negation, so null != null is false.
            return !(a == b);
        }
    }

}
