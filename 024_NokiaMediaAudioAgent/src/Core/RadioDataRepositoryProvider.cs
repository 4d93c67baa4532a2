using System.Diagnostics.CodeAnalysis;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;

namespace Nokia.Media.AudioAgent.Core
{
    using Nokia.Media.AudioAgent.Core.DependencyInjection;

    /// <summary>
    /// Represents a class for RadioDataRepository provider.
    /// </summary>
    [CoverageExcludeAttribute]
    public class RadioDataRepositoryProvider : IRadioDataRepositoryProvider
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public IRadioDataRepository Value
        {
            // No instance is cached here: each read calls Kernel_RadioDataRepository.Get(), so
            // whatever that returns governs whether callers share one repository.
            get { return Kernel_RadioDataRepository.Get(); }
        }
    }
}
