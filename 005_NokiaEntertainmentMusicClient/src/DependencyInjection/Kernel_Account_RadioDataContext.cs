using Nokia.Entertainment.Music.Client.Models.Radio.Data;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the one RadioDataContext behind both IRadioDataContext and IRadioHistoryDataContext,
    /// so radio data and radio history share state.
    /// </summary>
    [CoverageExclude]
    internal static class Concrete_RadioDataContext
    {
        private static RadioDataContext _RadioDataContext;

        internal static RadioDataContext Get()
        {
            if (_RadioDataContext != null)
            {
                return _RadioDataContext;
            }

            // Needs the dispatcher binding, which is created first if it does not exist yet.
            return _RadioDataContext = new RadioDataContext(Kernel_Dispatcher.Get());
        }

        internal static void Clear()
        {
            // The two interface bindings keep their cached reference, so clear them too to have
            // them see a new context.
            _RadioDataContext = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="RadioDataContext"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="RadioDataContext"/></param>
        internal static void Rebind(RadioDataContext value)
        {
            _RadioDataContext = value;
        }
    }

    /// <summary>
    /// IRadioDataContext view of the shared radio context.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_RadioDataContext
    {
        private static IRadioDataContext _RadioDataContext;

        internal static IRadioDataContext Get()
        {
            if (_RadioDataContext != null)
            {
                return _RadioDataContext;
            }

            // Goes through the concrete holder, so this view and the history view start out
            // pointing at the same object.
            var concrete_RadioDataContext = Concrete_RadioDataContext.Get();
            return _RadioDataContext = concrete_RadioDataContext;
        }

        internal static void Clear()
        {
            _RadioDataContext = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IRadioDataContext"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IRadioDataContext"/></param>
        internal static void Rebind(IRadioDataContext value)
        {
            _RadioDataContext = value;
        }
    }
}
