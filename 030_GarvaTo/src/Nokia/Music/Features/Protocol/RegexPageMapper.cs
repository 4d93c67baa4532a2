using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Protocol
{
    /// <summary>
    /// Uses a regular expression to both match an incoming uri while simultaneously processing the matched path.
    /// Captured matches in the regular expression are passed to the output according to the order they were captured.
    /// </summary>
    public sealed class RegexPageMapper : IUriMapper
    {
        private readonly List<IQueryParameter> _parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegexPageMapper"/> class
        /// </summary>
        /// <param name="incomingPath">The regex pattern to match the incoming uri against</param>
        /// <param name="redirectType">The name of the page redirect type that the url maps to</param>
        /// <param name="parameters">The name of the query keys required to be in the incoming matched uri for the rule to be found to have matched.</param>
        public RegexPageMapper(string incomingPath, RedirectType redirectType, params IQueryParameter[] parameters)
        {
            // A null or empty pattern is rejected.
            if (string.IsNullOrEmpty(incomingPath))
            {
                throw new ArgumentNullException("incomingPath");
            }
            this.IncomingPath = incomingPath;

            this.RedirectType = redirectType;

            // A null params array becomes an empty list, so the rule then only needs its regex to
            // match.
            this._parameters = parameters == null ? new List<IQueryParameter>(0) : parameters.ToList();
        }

        /// <summary>
        /// Gets a list of parameter objects that translate the incoming uri's parameters to a protocol uri.
        /// If not present this defaults to an empty collection.
        /// </summary>
        public IReadOnlyList<IQueryParameter> Parameters
        {
            get
            {
                return this._parameters;
            }
        }

        /// <summary>
        /// Gets the regex pattern to be matched.
        /// </summary>
        public string IncomingPath { get; private set; }

        /// <summary>
        /// Gets the <see cref="RedirectType"/> to be used.
        /// </summary>
        public RedirectType RedirectType { get; private set; }

        /// <summary>
        /// Matches the incoming uri against the regular expression, if matched, translates <see cref="System.Uri"/> into a <see cref="RedirectDestination"/>
        /// </summary>
        /// <param name="uri">The incoming uri to match.</param>
        /// <param name="incomingQueryString">The query string of the incoming uri to match against the defined parameters in the rule.</param>
        /// <seealso cref="System.Uri"/>
        public RedirectDestination MapUri(Uri uri, IDictionary<string, string> incomingQueryString)
        {
            var match = Regex.Match(uri.OriginalString, this.IncomingPath, RegexOptions.IgnoreCase);

            if (!match.Success)
            {
                return null;
            }
            
            Logger.Info(this, "Handling incoming protocol uri: {0}", uri.OriginalString);

            var parameters = new NavigationParameters();
            
            // The parameter at index i reads capture group i + 1, so path parameters must come
            // first in the list, in capture order.
            for (int i = 0; i < this.Parameters.Count; i++)
            {
                if (!string.IsNullOrEmpty(this.Parameters[i].Name)) //matching query parameter
                {
                    // A missing required query key rejects the whole match. A missing optional key
                    // adds nothing to the result.
                    if (!this.Parameters[i].Optional && !incomingQueryString.ContainsKey(this.Parameters[i].Name))
                    {
                        Logger.Warning(this, "One or more required parameter(s) not specified in query string");
                        return null;
                    }
                    if (incomingQueryString.ContainsKey(this.Parameters[i].Name))
                    {
                        parameters.Add(this.Parameters[i].MappedName, incomingQueryString[this.Parameters[i].Name]);
                    }
                }
                else // matching uri path
                {
                    if (match.Groups.Count < i)
                    {
                        Logger.Warning(this, "One or more required parameter(s) not specified in protocol uri");
                        return null;
                    }
                    // The captured text is unescaped, e.g. "a%20b" becomes "a b".
                    parameters.Add(this.Parameters[i].MappedName, Uri.UnescapeDataString(match.Groups[i + 1].Value));
                }
            }
            return new RedirectDestination(this.RedirectType, parameters);
        }
    }
}
