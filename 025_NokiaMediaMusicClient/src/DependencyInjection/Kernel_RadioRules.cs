using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_RadioRules

	/// <summary>
	/// Binding for RadioRules. Get builds a new instance on each call.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_RadioRules
    {
		private static RadioRules _RadioRules;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for RadioRules.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of RadioRules (RadioRules).</returns>
        public static RadioRules Get(int depth = 0)
        {
			// The constructor takes the repository provider, the logger and the culture, in that
			// order. The stored field is not read first, so Get ignores a value set by Rebind.
			RadioRules value = new RadioRules(
				Kernel_RadioDataRepositoryProvider.Get(depth + 1), 
				Kernel_MusicClientLogger.Get(depth + 1), 
				Kernel_ApplicationCulture.Get(depth + 1));
			_RadioRules = value;
			return _RadioRules;
		}
		
		/// <summary>
        /// Removes the single instance of RadioRules from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // Get never reads this field.
            _RadioRules = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of RadioRules (RadioRules).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future RadioRules injections.</param>
        public static void Rebind(RadioRules value)
        {
            _RadioRules = value;
        }
		#endregion
	}
#endregion
}
