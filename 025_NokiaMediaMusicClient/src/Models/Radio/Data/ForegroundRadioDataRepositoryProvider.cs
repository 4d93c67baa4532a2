namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Data;
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;

    /// <summary>
    /// Provider class to inherit interface [IRadioDataRepositoryProvider]
    /// and to Inject Kernel_RadioDataRepository value into AudioAgent class
    /// </summary>
    internal sealed class ForegroundRadioDataRepositoryProvider : IRadioDataRepositoryProvider
    {
         /// <summary>
        /// Gets the Kernel_RadioDataRepository value 
        /// </summary>       
        public IRadioDataRepository Value
        {
            get
            {
                // Every call resolves the repository from the kernel again; no instance is cached
                // here.
                return DependencyInjection.Kernel_RadioDataRepository.Get(0);
            }
        }
    }
}
