using System.Collections.Generic;
using Nokia.Service.Media.Types.Purchase;

namespace Nokia.Payments.Products
{
    /// <summary>
    /// Something the payment flow can buy; after a purchase its content links say where to
    /// download it from.
    /// </summary>
    public interface IPurchasableProduct
    {
        string Description { get; }

        double Price { get; }

        string Currency { get; }

        bool IncludesTax { get; }

        IList<ContentLink> ProductContentLinks { get; }
    }
}
