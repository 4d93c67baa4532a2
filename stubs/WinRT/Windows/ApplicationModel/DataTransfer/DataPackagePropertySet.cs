// Stand-in for Windows.ApplicationModel.DataTransfer.DataPackagePropertySet (Windows Runtime).
namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataPackagePropertySet
    {
        internal DataPackagePropertySet()
        {
        }

        public string Title { get; set; }

        public string Description { get; set; }

        public string ApplicationName { get; set; }
    }
}
