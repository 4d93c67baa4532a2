/*
 * Wraps each offering together with the payment providers, in the list's order; a null list gives
 * a new empty list.
 */
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Features.Purchase;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Extensions;

public static class OfferingListExtensions
{
    public static List<OfferingWrapper> Wrap(this IList<Offering> offerings, IDispatcher dispatcher, IPaymentProviders paymentProviders)
    {
        if (offerings == null)
        {
            return new List<OfferingWrapper>();
        }

        return offerings.Select(p => new OfferingWrapper(p, paymentProviders)).ToList();
    }
}
