namespace GarvaTo.Features.Sharing
{
    using GarvaTo.Features.Environment;

    /// <summary>
    /// Mix sharing is offered where the store configuration of the territory enables it.
    /// </summary>
    public sealed class ShareEnabledModel : IShareEnabledModel
    {
        private readonly ICurrentStoreConfiguration _storeConfiguration;

        public ShareEnabledModel(ICurrentStoreConfiguration storeConfiguration)
        {
            _storeConfiguration = storeConfiguration;
        }

        public bool MixShareEnabled
        {
            get { return _storeConfiguration.IsShareMixesEnabled; }
        }
    }
}
