using System;
using System.Collections.Generic;
using System.Linq;

namespace Nokia.Music.Types
{
    /// <summary>
    /// Turns scopes into the space-separated names the token service uses, and back.
    /// </summary>
    public static class ScopeExtensions
    {
        /// <summary>
        /// Each set flag as its lower-case name, e.g. "playmix readusertasteprofile".
        /// </summary>
        public static string AsStringParam(this Scope scopes)
        {
            var names = new List<string>();
            foreach (Scope scope in Enum.GetValues(typeof(Scope)))
            {
                // Single scopes only: a combined member such as AllAnonScopes is named by its parts.
                if (scope != Scope.None && ((long)scope & ((long)scope - 1)) == 0 && scopes.HasFlag(scope))
                {
                    names.Add(scope.ToString().ToLowerInvariant());
                }
            }

            return string.Join(" ", names);
        }

        /// <summary>
        /// Unknown names are skipped.
        /// </summary>
        public static Scope ParseScopes(string value)
        {
            var result = Scope.None;
            if (string.IsNullOrEmpty(value))
            {
                return result;
            }

            foreach (var name in value.Split(new[] { ' ', ',', '+' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Scope scope;
                if (Enum.TryParse(name, true, out scope))
                {
                    result |= scope;
                }
            }

            return result;
        }
    }
}
