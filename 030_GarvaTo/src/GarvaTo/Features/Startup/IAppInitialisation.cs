/*
 * Startup contract in which StartAsync yields an AppInitialisationState. Delayed and
 * post-initialisation work is registered as arrays of task factories, and
 * DoDelayedInitialisationAsync runs the delayed work.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Player;

namespace GarvaTo.Features.Startup
{
    public enum AppInitialisationState
    {
        NotSet,
        Ok,
        GoToSignIn,
        NoStore,
        Error,
        /// <summary>
        /// Alias of Ok, sharing its value, so a check for either one matches both.
        /// </summary>
        Success = Ok,
    }

    public interface IAppInitialisation
    {
        ErrorState ErrorState { get; }
        Task<AppInitialisationState> StartAsync();
        void RegisterDelayedInitialisations(Func<Task>[] registrations);
        Task DoDelayedInitialisationAsync();
        void RegisterPostInitialisations(Func<Task>[] registrations);
        bool IsAppInitialised();
        void Reset();
    }
}
