using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Protocol
{
    /// <summary>
    /// A UriMapper that maps a specific incoming path to some mapped uri.
    /// The UriAssembler class can be used to assemble a new uri and query parameters from query parameters.
    /// </summary>
    public sealed class UriPageMapper : IUriMapper
    {
        #region Fields

        private readonly List<IQueryParameter> _parameters;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UriPageMapper" /> class.
        /// </summary>
        /// <param name="incomingPath">The incoming path.</param>
        /// <param name="redirectType">The type of the redirect.</param>
        /// <param name="parameters">The parameters.</param>
        /// <exception cref="System.ArgumentNullException">incomingPath</exception>
        public UriPageMapper(string incomingPath, RedirectType redirectType, params IQueryParameter[] parameters)
        {
            if (string.IsNullOrEmpty(incomingPath))
            {
                throw new ArgumentNullException("incomingPath");
            }

            IncomingPath = incomingPath;
            RedirectType = redirectType;
            // A null params array becomes an empty list, so Parameters is never null and MapUri's
            // loops simply do nothing.
            _parameters = parameters == null ? new List<IQueryParameter>(0) : parameters.ToList();
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public IReadOnlyList<IQueryParameter> Parameters
        {
            get { return _parameters; }
        }

        #region IUriMapper

        /// <summary>
        /// Gets the incoming path.
        /// </summary>
        /// <value>
        /// The incoming path.
        /// </value>
        public string IncomingPath { get; private set; }

        /// <summary>
        /// Gets the redirect type.
        /// </summary>
        /// <value>
        /// The type of the redirect.
        /// </value>
        public RedirectType RedirectType { get; private set; }

        /// <summary>
        /// Processes the specified incoming uri and returns a mapped uri if a match is detected.
        /// </summary>
        /// <param name="uri">The uri.</param>
        /// <param name="incomingQueryString">The query string.</param>
        /// <remarks>
        /// This method should handle query string parameters provided on the incoming uri. After mapping
        /// such parameters should be available on the RedirectResult.
        /// </remarks>
        /// <returns>
        /// A <see cref="RedirectDestination" />, or <c>null</c>.
        /// </returns>
        public RedirectDestination MapUri(Uri uri, IDictionary<string, string> incomingQueryString)
        {
            string path = IncomingPath;

            if (!uri.OriginalString.EndsWith("/"))
            {
                path = path.TrimEnd(new[] { '/' });
            }

            // This is a suffix test on OriginalString; a query string left on the uri would make
            // it fail, so the query must already be split into incomingQueryString.
            if (!uri.OriginalString.EndsWith(path))
            {
                return null;
            }

            Logger.Info(this, "Handling incoming protocol uri: {0}", uri.OriginalString);
            
            foreach (IQueryParameter parameter in Parameters)
            {
                // Defaults are added to the caller's dictionary itself, so they remain visible
                // after the call; an empty DefaultValue never counts as a default.
                if (!string.IsNullOrEmpty(parameter.DefaultValue) && !incomingQueryString.ContainsKey(parameter.Name))
                {
	                incomingQueryString.Add(parameter.Name, parameter.DefaultValue);
                }

                // Defaults are applied before the required check, so a required parameter with a
                // non-empty default can never be reported missing.
                if (!parameter.Optional && !incomingQueryString.ContainsKey(parameter.Name))
                {
                    Logger.Warning(this, "Required parameter {0} not specified in protocol uri", parameter.Name);
	                // The first missing required parameter rejects the whole uri; later parameters
	                // are not examined.
	                return null;
                }
            }            

            NavigationParameters parameters = new NavigationParameters();

            foreach (IQueryParameter parameter in Parameters)
            {
                if (incomingQueryString.ContainsKey(parameter.Name))
                {
                    // Values are unescaped once here, e.g. "a%20b" becomes "a b"; keys are the
                    // MappedName, so the target page never sees the uri's own names.
                    parameters.Add(parameter.MappedName, Uri.UnescapeDataString(incomingQueryString[parameter.Name]));
                }
            }            

            return new RedirectDestination(RedirectType, parameters);
        }

        #endregion
    }
}
