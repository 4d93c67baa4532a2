/*
 * Gets the PaymentStateFactory from the Create method of a new PaymentStateFactoryProvider, caches
 * it, and returns it as IPaymentStateFactory.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Payments.States;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_PaymentStateFactory
    {
        /// <summary>
        /// The field holds the concrete type, so Rebind needs a PaymentStateFactory and cannot bind
        /// some other IPaymentStateFactory type.
        /// </summary>
        private static PaymentStateFactory _PaymentStateFactory;

        internal static IPaymentStateFactory Get()
        {
            if (_PaymentStateFactory != null)
            {
                return _PaymentStateFactory;
            }

            // If Create returns null, nothing is cached and each Get asks a new provider again.
            _PaymentStateFactory = new PaymentStateFactoryProvider().Create();

            return _PaymentStateFactory;
        }

        internal static void Clear()
        {
            _PaymentStateFactory = null;
        }

        internal static void Rebind(PaymentStateFactory value)
        {
            _PaymentStateFactory = value;
        }
    }
}
