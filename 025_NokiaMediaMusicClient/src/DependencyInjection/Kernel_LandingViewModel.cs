using Nokia.Media.MusicClient.ViewModels;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Resolver for LandingViewModel: builds a new instance on every Get and injects nothing into
    /// it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_LandingViewModel
    {
        private static LandingViewModel _LandingViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static LandingViewModel Get(int depth = 0)
        {
            var instance = new LandingViewModel();

            // Only records the newest instance; Get never reads it back.
            _LandingViewModel = instance;
    
            return _LandingViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            _LandingViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(LandingViewModel value)
        {
            _LandingViewModel = value;
        }
    }
}
