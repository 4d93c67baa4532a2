/*
 * An IPackage carrying only a name: the product id is empty, the hash is 0 and Launch does
 * nothing, so it can sit in package lists with no platform Package behind it.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    public class DummyPackage : IPackage
    {
        public DummyPackage(string name)
        {
            this.Name = name;
            this.ProductId = string.Empty;
            this.IdHash = 0;
        }

        public string ProductId
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public int IdHash
        {
            get;
            set;
        }

        public void Launch(string parameters) { }
    }
}
