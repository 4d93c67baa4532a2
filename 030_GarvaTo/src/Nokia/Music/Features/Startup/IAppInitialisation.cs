using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Player;

namespace Nokia.Music.Features.Startup
{
    /// <summary>
    /// Start-up contract. StartAsync decides where the app lands, delayed initialisations run after
    /// it, and a deeplink action waits until sign-in has finished.
    /// </summary>
    public interface IAppInitialisation
    {
        /// <summary>
        /// This is the core app initialisation task, this function will manage the initial application needs
        /// and, once completed will make the "IsAppInitialised" flag becomes True.
        /// </summary>
        /// <returns>AppInitialisationState which represents the application's initialisation state.</returns>
        Task<AppInitialisationState> StartAsync();

        /// <summary>
        /// This contains the error state.
        /// </summary>
        ErrorState ErrorState { get; }

        /// <summary>
        /// This Task enables the caller to manage the deferred-initialisation.
        /// </summary>
        /// <param name="registrations">array of registrations.</param>
        void RegisterDelayedInitialisations(Func<Task>[] registrations);

        /// <summary>
        /// This task performs the deferred-initialisation.
        /// </summary>
        Task DoDelayedInitialisationAsync();

        /// <summary>
        /// register a deeplink action, this action is required for navigation after sign in.
        /// </summary>
        void RegisterDeeplinkNavigation(Action navigationAction);


        /// <summary>
        /// perform navigation and reset the deeplink navigation to nullify.
        /// </summary>
        bool DoDeeplinkNavigationAction();

        /// <summary>
        /// This contains the app initialisation status, it will let the application navigation layers whether
        /// the application has completed its initialisation.
        /// </summary>
        bool IsAppInitialised { get;}

    }

    /// <summary>
    /// An enum representing the app initialisation state, ok, go to sign in or any failure
    /// </summary>
    public enum AppInitialisationState
    {
        /// <summary>
        /// This is the default value before StartAsync has produced a result, so callers should not
        /// read it as success or failure.
        /// </summary>
        NotSet,
        /// <summary>
        /// The enum values are compared by name, not stored as numbers here, but adding a member in
        /// the middle still shifts the later integer values.
        /// </summary>
        Ok,                         // The state is ok to proceed
        GoToSignIn,                 // The state is need to sign in
        NoStore,                    // The state is should asks to signout and navigate to signin again.
        Error                       // The state is error, we will land to splashpage
    }
}
