using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Protocol
{
    /// <summary>
    /// Maps a specific URI path and query parameters to a supported destination type
    /// </summary>
    public sealed class UriTypeMapper : IUriTypeMapper
    {
        /// <summary>
        /// Backs the Parameters property; it is never null, since a missing params array becomes an
        /// empty list.
        /// </summary>
        readonly List<IQueryParameter> _parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="UriTypeMapper"/> class.
        /// </summary>
        /// <param name="incomingPath">The URI path/title to match (including leading /).</param>
        /// <param name="mappedType">Type of the mapped destination page.</param>
        /// <param name="parameters">The parameters to include in the mapped destination page.</param>
        /// <exception cref="System.ArgumentNullException">incomingPath</exception>
        public UriTypeMapper(string incomingPath, string mappedType, params IQueryParameter[] parameters)
        {
            // An empty path is rejected as well as null, because an empty path would be contained
            // in every URI and so match everything.
            if (String.IsNullOrEmpty(incomingPath))
            {
                throw new ArgumentNullException("incomingPath");
            }
            IncomingPath = incomingPath;

            // MappedType is later resolved with Type.GetType, so an empty name could never resolve
            // to a page.
            if (String.IsNullOrEmpty(mappedType))
            {
                throw new ArgumentNullException("mappedType");
            }
            MappedType = mappedType;

            // A null params array, such as an explicit null argument, gives an empty list, so
            // MapUri can loop without a null check.
            _parameters = parameters == null
                              ? new List<IQueryParameter>(0)
                              : parameters.ToList();
        }

        /// <summary>
        /// Gets the query parameters for this mapping.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public IReadOnlyList<IQueryParameter> Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Gets the incoming path.
        /// </summary>
        /// <value>
        /// The incoming path.
        /// </value>
        public string IncomingPath { get; private set; }

        /// <summary>
        /// Gets the type of the mapped.
        /// </summary>
        /// <value>
        /// The type of the mapped.
        /// </value>
        public string MappedType { get; private set; }

        /// <summary>
        /// Maps the URI to a <see cref="RedirectDestination"/>, if possible.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="incomingQueryString">The original query string.</param>
        /// <returns></returns>
        public RedirectDestination MapUri(Uri uri, IDictionary<string, string> incomingQueryString)
        {
            var path = IncomingPath;
            // Paths may be given with or without the leading slash; normalising here means
            // "artist" and "/artist" both match "/artist".
            if (!path.StartsWith("/"))
            {
                path = "/" + path;
            }

            // This is a substring test on the whole original string, so "/artist" also matches
            // "/artists" or a query value containing it.
            if (!uri.OriginalString.Contains(path))
            {
                return null;
            }

            Logger.Instance.WriteLog(GetType().Name, "Handling incoming protocol uri: {0}", uri.OriginalString);
            // Defaults are written into the caller's dictionary, so the caller sees the added
            // entries after this returns, even when mapping fails.
            foreach (IQueryParameter item in Parameters)
            {
                // A default is only applied when the key is absent, so an explicit incoming value
                // always wins over the default.
                if ((String.IsNullOrEmpty(item.DefaultValue) == false) && (incomingQueryString.ContainsKey(item.Name) == false))
                {
                    incomingQueryString.Add(item.Name, item.DefaultValue);
                }

                // The check runs after the default step, so a required parameter that has a
                // default never fails here.
                if (((item.Optional == false) && (incomingQueryString.ContainsKey(item.Name) == false)))
                {
                    Logger.Instance.WriteLog(GetType().Name, "Required parameter {0} not specified in protocol uri", item.Name);
                    return null;
                }
            }

            var navigationParameters = new NavigationParameters();
            // Incoming keys are renamed to MappedName; query keys that match no declared parameter
            // are dropped.
            foreach (IQueryParameter item in Parameters)
            {
                if (incomingQueryString.ContainsKey(item.Name))
                {
                    navigationParameters.Add(item.MappedName, incomingQueryString[item.Name]);
                }
            }

            // Type.GetType needs a name it can resolve, typically assembly-qualified when the page
            // lives in another assembly, or it returns null.
            var pageType = Type.GetType(MappedType);
            if (pageType == null)
            {
                Logger.Instance.WriteLog(GetType().Name, "Could not find destination type {0}", MappedType);
                // The debugger stop only happens with a debugger attached; otherwise an unknown
                // type just logs and returns null.
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }

                return null;
            }

            return new RedirectDestination(pageType, null, navigationParameters);
        }
    }
}
