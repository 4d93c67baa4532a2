/*
 * Exposes the shared RadioDataContext through its history interface, so history calls and general
 * radio data calls reach one object built with the dispatcher.
 */
using Nokia.Entertainment.Music.Client.Models.Radio.History;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_RadioHistoryDataContext
    {
        private static IRadioHistoryDataContext _RadioHistoryDataContext;

        internal static IRadioHistoryDataContext Get()
        {
            if (_RadioHistoryDataContext != null)
            {
                return _RadioHistoryDataContext;
            }

            // This goes through Concrete_RadioDataContext and not Kernel_RadioDataContext, so
            // rebinding the latter does not change what this binding returns; rebinding the
            // concrete class before first use does.
            var concrete_RadioDataContext = Concrete_RadioDataContext.Get();
            return _RadioHistoryDataContext = concrete_RadioDataContext;
        }

        internal static void Clear()
        {
            _RadioHistoryDataContext = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IRadioHistoryDataContext"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IRadioHistoryDataContext"/></param>
        internal static void Rebind(IRadioHistoryDataContext value)
        {
            _RadioHistoryDataContext = value;
        }
    }
}
