namespace Nokia.Media.MusicClient.Models.Diagnostics
{
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Utilities.Network;

    /// <summary>
    /// Diagnostics entry: the phone's data connection (network, WiFi, cellular data, roaming, operator).
    /// </summary>
    public sealed class DataConnectionDiagnosticsItem : DiagnosticsItemBase
    {
        private readonly IDeviceNetworkInformation _network;

        public DataConnectionDiagnosticsItem(IDeviceNetworkInformation network)
        {
            _network = network;
        }

        public override string Key
        {
            get { return Resource.DiagnosticsItemKeyDataConnection; }
        }

        protected override void RefreshCore()
        {
            AddValue(Resource.DiagnosticsItemKeyDataConnection_NetworkAvailable, _network.IsNetworkAvailable);
            AddValue(Resource.DiagnosticsItemKeyDataConnection_WiFiEnabled, _network.IsWiFiEnabled);
            AddValue(Resource.DiagnosticsItemKeyDataConnection_CellularDataEnabled, _network.IsCellularDataEnabled);
            AddValue(Resource.DiagnosticsItemKeyDataConnection_CellularDataRoamingEnabled, _network.IsCellularDataRoamingEnabled);
            AddValue(Resource.DiagnosticsItemKeyDataConnection_CellularMobileOperator, _network.CellularMobileOperator);
            Status = _network.IsNetworkAvailable;
            Complete = true;
        }
    }
}
