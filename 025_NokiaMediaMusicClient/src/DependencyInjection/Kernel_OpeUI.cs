/*
 * Lazily builds a single OpeUI, passing the Ope, navigation model, message box, network
 * information and subscription polling singletons to its constructor.
 */
using Nokia.OPE.OpeUI;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_OpeUI
    {
        #region Fields (1) 

        private static IOpeUI _OpeUI;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IOpeUI Get(int depth = 0)
        {
            if (_OpeUI != null)
            {
                return _OpeUI;
            }
            lock (typeof (IOpeUI))
            {
                if (_OpeUI != null)
                {
                    return _OpeUI;
                }
                // All five dependencies are resolved inside the lock before the field is assigned.
                // None of them may reach Kernel_OpeUI again, or the reentrant lock would let Get
                // recurse.
                _OpeUI = new OpeUI(Kernel_Ope.Get(depth + 1), Kernel_NavigationModel.Get(depth + 1),
                                   Kernel_MessageBox.Get(depth + 1), Kernel_DeviceNetworkInformation.Get(depth + 1),
                                   Kernel_SubscriptionPollingProvider.Get(depth + 1));
                return _OpeUI;
            }
        }

        public static void Clear()
        {
            _OpeUI = null;
        }
        public static void Rebind(IOpeUI value)
        {
            _OpeUI = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419
