/*
 * Carries one settable product id string and nothing else.
 */
namespace Nokia.Entertainment.Music.Client.Models.Store
{
    internal sealed class ProductPageOpenedEvent
    {
        public string ProductId { get; set; }
    }
}
