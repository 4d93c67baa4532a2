using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Discovery.Common.Implementation;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    /// <summary>
    /// UPnP (SSDP) discovery, like WsDiscoverer: sends an M-SEARCH, fetches the description document of
    /// each new replying device one at a time and reports the built device. Replies of devices already
    /// built are reported once per discovery run.
    /// </summary>
    public class UPnPDiscoverer : IDiscoverer
    {
        private IUdpClient udpClient;
        private IWebClient webClient;
        private ISocketAsyncEventArgsFactory socketEventArgsFactory;
        private ISocketBuilder socketBuilder;
        private IUPnPMessageBuilder messageBuilder;
        private IMSearchResponseParser responseParser;
        private IUPnPDeviceParser deviceParser;
        private IUPnPDeviceBuilder deviceBuilder;
        private UPnPDownloadControl downloadControl;
        private ILogger logger;
        private Action<IDevice> discoveredDeviceCallback;
        private Action<IDiscoverer, DiscoveryFinishedArgs> discoveryFinishedCallback;
        private readonly Queue<UPnPDevice> pendingDevices = new Queue<UPnPDevice>();
        private readonly Dictionary<string, IDevice> foundDevices = new Dictionary<string, IDevice>();
        private readonly object sync = new object();
        private bool isBusy;
        private bool downloading;
        private int discoveryIndex;

        public UPnPDiscoverer(ILogger inLogger, IUdpClient inUdpClient, IWebClient inWebClient,
            ISocketAsyncEventArgsFactory inSocketEventArgsFactory, ISocketBuilder inSocketBuilder,
            IUPnPMessageBuilder inMessageBuilder, IMSearchResponseParser inResponseParser,
            IUPnPDeviceParser inDeviceParser, IUPnPDeviceBuilder inDeviceBuilder, UPnPDownloadControl inDownloadControl)
        {
            logger = inLogger;
            udpClient = inUdpClient;
            webClient = inWebClient;
            socketEventArgsFactory = inSocketEventArgsFactory;
            socketBuilder = inSocketBuilder;
            messageBuilder = inMessageBuilder;
            responseParser = inResponseParser;
            deviceParser = inDeviceParser;
            deviceBuilder = inDeviceBuilder;
            downloadControl = inDownloadControl;
            webClient.DownloadStringCompleted += WebClientDownloadStringCompleted;
            udpClient.SendMessageDone += UdpClientSendMessageDone;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return UPnPConstants.UPNP_DISCOVERER_NAME; }
        }

        public DiscoveryType Type
        {
            get { return DiscoveryType.Periodic; }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            private set
            {
                if (value != isBusy)
                {
                    isBusy = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsBusy"));
                    }
                }
            }
        }

        public bool Discover(int duration, Action<IDevice> inDiscoveredDeviceCallback, Action<IDiscoverer, DiscoveryFinishedArgs> inDiscoveryFinished)
        {
            if (IsBusy)
            {
                return false;
            }
            Tracer.Trace("UPnPDiscoverer: Discover", TRACE_ZONE.UPNP_DISCOVER);
            udpClient.Socket = socketBuilder.GetUdpSocket();
            udpClient.MaxWaitTime = duration;
            discoveredDeviceCallback = inDiscoveredDeviceCallback;
            discoveryFinishedCallback = inDiscoveryFinished;
            var msg = messageBuilder.GetMSearchMessage(UPnPConstants.UPNP_SEARCH_TERM, UPnPConstants.UPNP_MX_SECONDS);
            var args = socketEventArgsFactory.GetSocketEventArgs();
            args.RemoteEndPoint = DiscoverySettings.Endpoint(UPnPConstants.UPNP_UDP_MULTICAST_IP, UPnPConstants.UPNP_UDP_MULTICAST_PORT);
            var success = udpClient.SendMessageAndWaitResponses(msg, args, UdpCallback, null);
            IsBusy = success;
            discoveryIndex++;
            return success;
        }

        public void Reset()
        {
            lock (sync)
            {
                pendingDevices.Clear();
                foundDevices.Clear();
            }
            downloadControl.Reset();
            discoveryIndex = 0;
        }

        public void Stop()
        {
            if (!udpClient.Socket.Closed)
            {
                udpClient.Socket.Close();
            }
            IsBusy = false;
        }

        private void UdpCallback(string result, EndPoint endPoint, object userToken)
        {
            IMSearchResponse response;
            if (!responseParser.TryParse(result, out response))
            {
                return;
            }
            string udn = Udn(response.USN);
            IDevice known = null;
            lock (sync)
            {
                foundDevices.TryGetValue(udn, out known);
            }
            if (known != null)
            {
                if (known.LastSeenDiscoveryIndex < discoveryIndex)
                {
                    known.LastSeenDiscoveryIndex = discoveryIndex;
                    discoveredDeviceCallback.Invoke(known);
                }
                return;
            }
            if (!downloadControl.ShouldDownload(response))
            {
                return;
            }
            lock (sync)
            {
                pendingDevices.Enqueue(new UPnPDevice { DeviceIPEndPoint = endPoint as IPEndPoint, MSearchResponse = response });
            }
            DownloadNextDescription();
        }

        private void DownloadNextDescription()
        {
            UPnPDevice next;
            // Replies arrive on several threads: the check and the start of a download are one step, so a
            // reply never hands its description to a web client that is still busy (which would drop it).
            lock (sync)
            {
                if (pendingDevices.Count == 0 || downloading)
                {
                    return;
                }
                next = pendingDevices.Dequeue();
                downloading = true;
            }
            try
            {
                webClient.DownloadStringAsync(new Uri(next.MSearchResponse.Location), next);
            }
            catch (Exception ex)
            {
                Tracer.Trace("UPnP Webclient: " + ex.Message, TRACE_ZONE.UPNP_DISCOVER);
                lock (sync)
                {
                    downloading = false;
                }
                DownloadNextDescription();
            }
        }

        private void WebClientDownloadStringCompleted(object sender, DHDownloadStringCompletedEventArgs e)
        {
            lock (sync)
            {
                downloading = false;
            }
            var pending = e.UserState as UPnPDevice;
            if (!e.Cancelled && e.Error == null && pending != null)
            {
                UPnPDevice described;
                if (deviceParser.TryParse(e.Result, out described))
                {
                    described.DeviceIPEndPoint = pending.DeviceIPEndPoint;
                    described.MSearchResponse = pending.MSearchResponse;
                    var device = deviceBuilder.BuildGenericDevice(described);
                    if (device != null)
                    {
                        lock (sync)
                        {
                            foundDevices[described.UDN] = device;
                        }
                        device.LastSeenDiscoveryIndex = discoveryIndex;
                        discoveredDeviceCallback.Invoke(device);
                    }
                }
            }
            else if (e.Error != null)
            {
                Tracer.Trace("UPnP Webclient error: " + e.Error.Message, TRACE_ZONE.UPNP_DISCOVER);
            }
            DownloadNextDescription();
            CheckIfDiscoveryFinished();
        }

        private void UdpClientSendMessageDone(object sender, UdpClientDoneEventArgs e)
        {
            CheckIfDiscoveryFinished();
        }

        private void CheckIfDiscoveryFinished()
        {
            bool pending;
            lock (sync)
            {
                pending = pendingDevices.Count > 0 || downloading;
            }
            if (!udpClient.IsBusy && !webClient.IsBusy && !pending && IsBusy)
            {
                IsBusy = false;
                Tracer.Trace("UPnPDiscoverer: Finished", TRACE_ZONE.UPNP_DISCOVER);
                discoveryFinishedCallback(this, new DiscoveryFinishedArgs(true, string.Empty));
            }
        }

        private static string Udn(string usn)
        {
            int sep = (usn ?? string.Empty).IndexOf("::", StringComparison.Ordinal);
            return sep > 0 ? usn.Substring(0, sep) : usn ?? string.Empty;
        }
    }
}
