namespace Nokia.Media.AudioAgent.Core.Models.Version
{
    using System.Reflection;

    /// <summary>
    /// Default implementation of version model.
    /// </summary>
    public sealed class VersionModel : IVersionModel
    {
        /// <summary>
        /// Gets version from assembly
        /// </summary>
        public string Version
        {
            get
            {
                // The version comes from the assembly holding this type, so it changes only when
                // that assembly is rebuilt with a new version.
                return new AssemblyName(this.GetType().Assembly.FullName).Version.ToString();
            }
        }
    }
}
