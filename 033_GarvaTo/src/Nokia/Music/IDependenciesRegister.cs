namespace Nokia.Music
{
    /// <summary>
    /// Interface to help initialize and manage dependency objects which will
    /// be resolved by IoC.
    /// </summary>
    public interface IDependenciesRegister
    {
        /// <summary>
        /// Registers all the common dependency objects.
        /// </summary>
        void RegisterCommon();

        /// <summary>
        /// Register all common dependecy objects relative to offline application.
        /// </summary>
        void RegisterForOffline();
    }
}
