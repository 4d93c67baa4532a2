/*
 * Defines a generic base for playable items that serialize to and from a JSON object with Name,
 * Handler, Attributes and Data keys. Subclasses supply the builders and parsers for the Data and
 * Attributes sections. The base class assembles these sections in ToJson, and the JSON constructor
 * checks the handler before parsing. Equality and hashing compare a compact string of a second
 * JSON shape that uses BuildEqualityAttributes in place of BuildAttributes. Start, skip and
 * session hooks are empty virtual methods that subclasses may override.
 */
using System;
using GarvaTo.Features.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics.Collectors.Timers;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Player;
using GarvaTo.Features.RadioData;

namespace GarvaTo.Features.Playables
{
    public abstract class Playable<T> : IPlayable, IEquatable<IPlayable>
    {
        private const string HandlerKey = "Handler";
        private const string AttributesKey = "Attributes";
        private const string DataKey = "Data";
        private const string NameKey = "Name";

        public T Data { get; protected set; }

        public string Handler
        {
            // The handler is the simple type name of T, without its namespace, so it ties
            // serialized JSON to the concrete data type.
            get { return typeof(T).Name; }
        }

        public string Name { get; set; }
        public abstract bool SupportsTakingOffline { get; }
        public abstract bool SupportsSharing { get; }

        protected abstract JObject BuildData();
        protected abstract JObject BuildAttributes();
        protected abstract JObject BuildEqualityAttributes();
        protected abstract void ParseData(JObject json);
        protected abstract void ParseAttributes(JObject json);
        public abstract Task<bool> ShouldStartNewPlayback(IPlayer player);

        protected Playable(string name)
        {
            Name = name;
        }

        protected Playable(JObject json)
        {
            // Parse runs inside the base constructor, so the overridden ParseData and
            // ParseAttributes execute before any derived constructor body.
            Parse(json);
        }

        public JObject ToJson()
        {
            return new JObject
            {
                {NameKey, new JValue(Name)},
                {HandlerKey, new JValue(Handler)},
                {AttributesKey, BuildAttributes()},
                {DataKey, BuildData()}
            };
        }

        /// <summary>
        /// This mirrors ToJson but uses the equality attributes, so any attribute left out there
        /// cannot affect Equals or GetHashCode.
        /// </summary>
        private JObject ToEqualityJson()
        {
            return new JObject
            {
                {NameKey, new JValue(Name)},
                {HandlerKey, new JValue(Handler)},
                {AttributesKey, BuildEqualityAttributes()},
                {DataKey, BuildData()}
            };
        }

        public bool Equals(IPlayable other)
        {
            // The strings are compared ordinally, so key order and values must serialize
            // identically for a match.
            return other != null && string.Equals(other.ToEqualityString(), ToEqualityString(), StringComparison.Ordinal);
        }

        /// <summary>
        /// This reads the handler string from raw JSON without constructing an instance.
        /// </summary>
        public static string PeekHandler(JObject json)
        {
            return json.Value<string>(HandlerKey);
        }

        private void Parse(JObject json)
        {
            // A missing Handler key reads as null, which also fails this check and throws.
            if (json.Value<string>(HandlerKey) != Handler)
            {
                throw new InvalidOperationException();
            }

            Name = json.Value<string>(NameKey);
            // Data is parsed before attributes, so ParseAttributes may rely on state set by
            // ParseData.
            ParseData(json.Value<JObject>(DataKey));
            ParseAttributes(json.Value<JObject>(AttributesKey));
        }

        public virtual void RemoveExistingSessionIfApplicable(IPlayer player, IMusicDataContext dataContext, ICurrentStoreConfiguration storeConfig)
        {
        }

        public virtual void OnStart(IPlayer player, ITimingCollectorFactory timingCollectorFactory)
        {
        }

        public virtual void OnSkipForwards(IPlayer player, ITimingCollectorFactory timingCollectorFactory)
        {
        }

        public override string ToString()
        {
            return ToJson().ToString(Formatting.None);
        }

        public string ToEqualityString()
        {
            return ToEqualityJson().ToString(Formatting.None);
        }

        public override int GetHashCode()
        {
            // The hash comes from the same string that Equals compares, so equal playables hash
            // equally.
            return ToEqualityString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var playable = obj as IPlayable;
            if (playable == null)
                return false;

            return Equals(playable);
        }

        public static bool operator ==(Playable<T> a, Playable<T> b)
        {
            // These calls are the static object.Equals, which avoids re-entering this operator on
            // null checks.
            if (Equals(a, null) && Equals(b, null))
                return true;

            if (Equals(a, null) || Equals(b, null))
                return false;

            return a.Equals(b);
        }

        public static bool operator !=(Playable<T> a, Playable<T> b)
        {
            return !(a == b);
        }

        internal Uri SafeUriCreate(object jsonObj, UriKind uriKind = UriKind.Absolute)
        {
            var uriString = jsonObj.NullOrValue(o => o.ToString());

            // A null or empty value yields null instead of a Uri, while a non-empty string is
            // handed to the Uri constructor with the given kind.
            if (!string.IsNullOrEmpty(uriString))
            {
                return new Uri(uriString, uriKind);
            }

            return null;
        }
    }
}
