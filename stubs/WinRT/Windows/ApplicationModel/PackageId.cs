// Stand-in for Windows.ApplicationModel.PackageId (Windows Runtime).
namespace Windows.ApplicationModel
{
    public sealed class PackageId
    {
        internal PackageId(string name, string productId, PackageVersion version, string publisher)
        {
            this.Name = name;
            this.ProductId = productId;
            this.Version = version;
            this.Publisher = publisher;
        }

        public string Name { get; private set; }

        /// <summary>The store product id, "{GUID}" (Windows Phone).</summary>
        public string ProductId { get; private set; }

        public PackageVersion Version { get; private set; }

        public string Publisher { get; private set; }

        public string FamilyName
        {
            get { return this.Name + "_" + this.ProductId.Trim('{', '}').Substring(0, 13).Replace("-", string.Empty).ToLowerInvariant(); }
        }

        public string FullName
        {
            get { return string.Format("{0}_{1}.{2}.{3}.{4}_neutral__{5}", this.Name, this.Version.Major, this.Version.Minor, this.Version.Build, this.Version.Revision, this.FamilyName.Substring(this.Name.Length + 1)); }
        }
    }
}
