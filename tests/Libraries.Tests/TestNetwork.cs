using System;
using System.Threading.Tasks;
using Nokia.Utilities.Network;

namespace Libraries.Tests
{
    /// <summary>Makes the utilities' own web requests.</summary>
    internal sealed class RequestFactory : IHttpWebRequestFactory
    {
        public IHttpWebRequest Create() => new HttpWebRequest();
    }

    /// <summary>A network whose availability and connection type a test sets.</summary>
    internal sealed class Network : IDeviceNetworkInformation
    {
        public event NetworkConnectionTypeDelegate NetworkConnectionTypeChanged;

        public string CellularMobileOperator => string.Empty;

        public bool IsCellularDataEnabled => true;

        public bool IsCellularDataRoamingEnabled => false;

        public bool IsNetworkAvailable { get; set; } = true;

        public bool IsWiFiEnabled => false;

        public NetworkConnectionType NetworkConnectionType { get; set; } = NetworkConnectionType.Cellular;

        public void PerformOnlineOperation(Nokia.Utilities.VoidDelegate whenOnline = null, Nokia.Utilities.VoidDelegate whenOffline = null) => throw new NotSupportedException();

        public Task PerformOnlineOperationAsync(Func<Task> whenOnline = null, Func<Task> whenOffline = null) => throw new NotSupportedException();
    }
}
