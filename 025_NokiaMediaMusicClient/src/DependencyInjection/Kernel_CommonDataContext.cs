using Nokia.Media.AudioAgent.Core.Data.Common;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_CommonDataContext

	/// <summary>
	/// Holds one shared ICommonDataContext, built on first request. Tests can swap it with Rebind
	/// or drop it with Clear.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_CommonDataContext
    {
		private static ICommonDataContext _CommonDataContext;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for CommonDataContext.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of CommonDataContext (ICommonDataContext).</returns>
        public static ICommonDataContext Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (null != _CommonDataContext)
            {
                return _CommonDataContext;
            }
            lock(typeof(ICommonDataContext))
            {
                // Checked again under the lock, so two threads racing past the first check build
                // only one instance.
                if (null != _CommonDataContext)
                {
                    return _CommonDataContext;
                }
                // Both dependencies are resolved inside the lock, before the field is set. A
                // dependency that asks for this type again would not find a stored instance.
                CommonDataContext instance = new CommonDataContext(
					Kernel_Serialiser.Get(depth + 1), 
					Kernel_RadioDataRepository.Get(depth + 1));
                _CommonDataContext = instance;
                return _CommonDataContext;
            }
        }
		
		/// <summary>
        /// Removes the single instance of ICommonDataContext from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds a new instance. Holders of the old one keep it.
            _CommonDataContext = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of CommonDataContext (ICommonDataContext).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future ICommonDataContext injections.</param>
        public static void Rebind(ICommonDataContext value)
        {
            _CommonDataContext = value;
        }
        #endregion
    }
#endregion
}
