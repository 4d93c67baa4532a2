/*
 * Hands out the culture singleton through IChangeApplicationCulture. It is the same object that
 * Kernel_ApplicationCulture returns, so state changed through one view is visible through the
 * other.
 */
using Nokia.Utilities.Culture;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExclude]
    public static class Kernel_ChangeApplicationCulture
    {

        #region backing fields
        private static IChangeApplicationCulture _ChangeApplicationCulture;
        #endregion // backing fields


        public static IChangeApplicationCulture Get(int depth = 0)
        {
            if (_ChangeApplicationCulture != null)
            {
                return _ChangeApplicationCulture;
            }
            _ChangeApplicationCulture = Concrete_ApplicationCulture.Get(depth+1);
            return _ChangeApplicationCulture;
        }

        public static void Clear()
        {
            _ChangeApplicationCulture = null;
        }

        /// <summary>
        /// A rebound value affects only this view; Kernel_ApplicationCulture keeps returning its
        /// own cached object.
        /// </summary>
        public static void Rebind(IChangeApplicationCulture value)
        {
            _ChangeApplicationCulture = value;
        }
    }
}
