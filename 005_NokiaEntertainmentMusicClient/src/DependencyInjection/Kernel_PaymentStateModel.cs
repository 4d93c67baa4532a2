/*
 * Gets the PaymentStateModel from PaymentStateModelProvider.Create, caches it, and hands it out as
 * IPaymentStateModel.
 */
#pragma warning disable CS1591

using Nokia.Payments.States;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_PaymentStateModel
    {
        private static PaymentStateModel _PaymentStateModel;

        internal static IPaymentStateModel Get()
        {
            if (_PaymentStateModel != null)
            {
                return _PaymentStateModel;
            }

            _PaymentStateModel = new PaymentStateModelProvider().Create();

            return _PaymentStateModel;
        }
        
        internal static void Clear()
        {
            _PaymentStateModel = null;
        }

        /// <summary>
        /// Rebind takes the concrete PaymentStateModel because the field keeps the concrete type.
        /// Get still returns the interface.
        /// </summary>
        internal static void Rebind(PaymentStateModel value)
        {
            _PaymentStateModel = value;
        }
    }
}
