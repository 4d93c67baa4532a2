using System;
using System.Collections.Generic;

namespace Nokia.InAppAnalytics.Internal.Settings.Migration.Framework
{
    /// <summary>
    /// Base class
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class, Inherited = true)]
    internal abstract class MigrationAttributeBase : Attribute
    {
        protected MigrationAttributeBase() { }
    }

    /// <summary>
    /// Main attribute for setting supported data versions
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class, Inherited = true)]
    internal class MigrationVersionAttribute : MigrationAttributeBase
    {
        private List<Version> versions = new List<Version>();

        /// <summary>
        /// Strings that Version.TryParse rejects are dropped without error. "1.0" and "1.0.0" parse
        /// to unequal versions, because the build field is -1 in one and 0 in the other.
        /// </summary>
        public MigrationVersionAttribute(params string[] versions)
        {
            Version version; 
            foreach (string ver in versions)
            {
                version = null;
                if (Version.TryParse(ver, out version))
                {
                    this.versions.Add(version);
                }
            }
        }
        
        /// <summary>
        /// Whether the current attribute contains a certain version
        /// </summary>
        /// <param name="requestedVersion"></param>
        /// <returns></returns>
        public bool IsSupportedVersion(Version requestedVersion)
        {
            // Needs an exact Equals match; a null request always returns false.
            bool result = false;
            
            foreach (Version ver in versions)
            {
                if (ver.Equals(requestedVersion))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Marks the migration operation used when no version-specific operation matches.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class, Inherited = true)]
    internal class MigrationDefaultHandlerAttribute : MigrationAttributeBase
    {
    }
}
