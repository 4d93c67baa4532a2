/*
 * Runs periodic WS-Discovery rounds. Discover multicasts a probe and collects UDP responses until
 * the UDP client's wait ends. Each new responder is queued, its metadata is fetched over HTTP one
 * device at a time, and the built device is reported through the discovered-device callback.
 * Devices built in an earlier round are cached by endpoint reference and re-reported once per
 * round without new HTTP requests. The round ends and the finished callback fires once the UDP
 * client is no longer busy, checked both when sending is done and after every metadata completion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;

using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;

using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Discovery.Common.Implementation;

namespace Nokia.DeviceHub.Discovery.Ws.Implementation
{
    public class WsDiscoverer : IDiscoverer, INotifyPropertyChanged
    {
        /// <summary>
        /// Every probe goes to the standard multicast group and port, resolved once through
        /// DiscoverySettings.
        /// </summary>
        private static readonly IPEndPoint WS_SEARCH_REMOTE_ENDPOINT = DiscoverySettings.Endpoint(WsConstants.WS_UDP_MULTICAST_IP, WsConstants.WS_UDP_MULTICAST_PORT);


        private IWebClient webClient;
        private IUdpClient udpClient;
        private ISocketAsyncEventArgsFactory socketEventArgsFactory;
        private ISocketBuilder socketBuilder;
        private Action<IDevice> discoveredDeviceCallback;
        private Action<IDiscoverer, DiscoveryFinishedArgs> discoveryFinishedCallback;
        private IWsMessageBuilder messageBuilder;
        private IWsMessageParser messageParser;
        private IGuidGenerator guidGenerator;
        private IWsDeviceBuilder deviceBuilder;
        private ILogger logger;

        private string deviceId;

        private bool isBusy;
        /// <summary>
        /// Queue of devices waiting for their metadata request. The head is the one in flight, and
        /// entries are unique by the first probe's XAddress.
        /// </summary>
        private List<WsDevice> foundWsDevices;
        /// <summary>
        /// Devices already built, keyed by their first probe's endpoint reference address. They are
        /// kept across rounds until Reset, so repeat responders skip the HTTP step.
        /// </summary>
        private Dictionary<string, IDevice> foundDevices;


        /// <summary>
        /// Number of the current round, raised by each Discover call. It is compared with a
        /// device's LastSeenDiscoveryIndex so a cached device is reported at most once per round.
        /// </summary>
        private int discoveryIndex;

        public WsDiscoverer(ILogger inLogger,
            IUdpClient inUdpClient,
            IWebClient inWebClient,
            ISocketAsyncEventArgsFactory inSocketEventArgsFactory,
            ISocketBuilder inSocketBuilder,
            IWsMessageBuilder inMessageBuilder,
            IWsMessageParser inMessageParser,
            IWsDeviceBuilder inDeviceBuilder,
            IGuidGenerator inGuidGenerator,
            string inDeviceId)
        {
            udpClient = inUdpClient;
            webClient = inWebClient;
            socketEventArgsFactory = inSocketEventArgsFactory;
            socketBuilder = inSocketBuilder;
            messageBuilder = inMessageBuilder;
            messageParser = inMessageParser;
            deviceBuilder = inDeviceBuilder;
            guidGenerator = inGuidGenerator;
            deviceId = inDeviceId;
            logger = inLogger;

            foundWsDevices = new List<WsDevice>();
            foundDevices = new Dictionary<string, IDevice>();

            // Handlers are attached once here and serve every round, because the same web and UDP
            // clients are reused; only the UDP socket is replaced per round.
            webClient.UploadStringCompleted += WebClientUploadStringCompleted;
            udpClient.SendMessageDone += UdpClientSendMessageDone;

            discoveryIndex = 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return WsConstants.WS_DISCOVERER_NAME; }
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
                // PropertyChanged is raised only when the value actually changes, so repeated
                // false assignments from Stop and the finished check notify once.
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

        public void Stop()
        {
            // Closes the socket only while it is still open. The next Discover builds a fresh
            // socket, so Stop does not prevent later rounds.
            if(!udpClient.Socket.Closed)
                udpClient.Socket.Close();
            IsBusy = false;
        }

        public void Reset()
        {
            if (IsBusy)
            {
                Tracer.Trace("WsDiscoverer reseted while busy!");
            }
            // Forgetting foundDevices makes the next round treat every responder as new and query
            // its metadata again. Setting discoveryIndex back to 0 keeps it in step with the
            // emptied cache.
            foundWsDevices.Clear();
            foundDevices.Clear();
            discoveryIndex = 0;
        }

        public bool Discover(int duration, Action<IDevice> inDiscoveredDeviceCallback, Action<IDiscoverer, DiscoveryFinishedArgs> inDiscoveryFinished)
        {
            if (IsBusy)
                // Discovery is ongoing
                return false;

            Tracer.Trace("WSDiscoverer: Discover");

            udpClient.Socket = socketBuilder.GetUdpSocket();
            // The caller's duration replaces the factory's default wait and bounds how long UDP
            // responses are collected.
            udpClient.MaxWaitTime = duration;
            discoveredDeviceCallback = inDiscoveredDeviceCallback;
            discoveryFinishedCallback = inDiscoveryFinished;

            var msg = new UdpMessage
            {
                Content = messageBuilder.GetProbeMessage(guidGenerator.GenerateGuid(), WsConstants.WS_DEVICE_QUERY_TYPE)
            };
            var args = socketEventArgsFactory.GetSocketEventArgs();
            args.RemoteEndPoint = WS_SEARCH_REMOTE_ENDPOINT;

            // Each received datagram arrives in UdpCallback with its text and sender endpoint; no
            // user token is passed.
            var success = udpClient.SendMessageAndWaitResponses(msg, args, UdpCallback, null);

            // IsBusy follows the send result, so a failed send leaves the discoverer idle with no
            // finished callback for that round. The round counter still advances.
            IsBusy = success;
            discoveryIndex++;
            return success;
        }

        private void UdpCallback(string result, EndPoint ipendPoint, object userToken)
        {
            var wsProbeResponse = messageParser.ParseProbeResponse
            (result);

            try
            {
                // A response with no probes carries no endpoint to identify, so it is dropped.
                if (wsProbeResponse.Probes.Count == 0)
                {
                    Tracer.Trace("[WsDiscovery] {UdpCallback} empty probes response");
                    return;
                }

                var discoveredWsDevice = new WsDevice
                {
                    DeviceIPEndPoint = ipendPoint as IPEndPoint,
                    DeviceProbeResponse = wsProbeResponse
                };

                // The first probe's endpoint reference is the device's identity here and in
                // WebClientUploadStringCompleted, which stores built devices under the same key.
                string discoveryId = discoveredWsDevice.DeviceProbeResponse.Probes.FirstOrDefault().EndpointReferenceAddress;
                if (foundDevices.ContainsKey(discoveryId))
                {
                    IDevice d = foundDevices[discoveryId];
                    // Example: a device built in round 2 has LastSeenDiscoveryIndex 2. In round 3
                    // its first response sets this to 3 and reports it, and later responses in
                    // round 3 are ignored.
                    if (d.LastSeenDiscoveryIndex < discoveryIndex)
                    {
                        d.LastSeenDiscoveryIndex = discoveryIndex;
                        discoveredDeviceCallback.Invoke(d);
                    }
                    return;
                }

                string probeXAddress =
                    discoveredWsDevice.DeviceProbeResponse.Probes.FirstOrDefault().XAddress;

                // A device already waiting for metadata, matched by an equal XAddress, may answer
                // the probe several times; only its first response is queued.
                var devicesWithSameAddressFound = foundWsDevices.Any(d => d.DeviceProbeResponse.Probes.FirstOrDefault().XAddress == probeXAddress);

                if (devicesWithSameAddressFound)
                {
                    return;
                }

                foundWsDevices.Add(discoveredWsDevice);

                // Starts a request only if none is in flight; otherwise the completion handler
                // picks up the queue later.
                QueryMetadataForNextDevice();
            }
            catch (Exception ex)
            {
                Tracer.Trace("[WsDiscovery] {UdpCallback} Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Always works on the head of the queue. A device is removed once its metadata request
        /// completes, or when its request cannot be started.
        /// </summary>
        private void QueryMetadataForNextDevice()
        {
            if (foundWsDevices.Count == 0)
            {
                return;
            }

            // Only one metadata request runs at a time. A busy client means the current request's
            // completion will call this method again.
            if (webClient.IsBusy)
            {
                return;
            }

            var device = foundWsDevices.First();
            if (!QueryDeviceMetadata(device))
            {
                // Remove device and move on to the next one
                foundWsDevices.Remove(device);
                // The recursion walks past every device whose request cannot start, until one
                // starts or the queue is empty.
                QueryMetadataForNextDevice();
            }
        }

        private bool QueryDeviceMetadata(WsDevice device)
        {
            var probe = device.DeviceProbeResponse.Probes.FirstOrDefault();
            if (probe == null)
            {
                return false;
            }

            var metadataRequest = messageBuilder.GetMetadataMessage
                (probe.EndpointReferenceAddress, guidGenerator.GenerateGuid(), deviceId);
            try
            {
                webClient.Headers[System.Net.HttpRequestHeader.ContentType] =
                        WsConstants.WS_HTTP_CONTENT_TYPE;

                // The WsDevice travels as the user state so the completion handler knows which
                // queued device answered. A malformed XAddress makes the Uri constructor throw,
                // which lands in the catch and returns false.
                webClient.UploadStringAsync
                    (new Uri(probe.XAddress), metadataRequest, device);
                return true;
            }
            catch (Exception ex)
            {
                Tracer.Trace("Ws Webclient: " + ex.Message);
                return false;
            }
        }

        private void WebClientUploadStringCompleted(object sender, DHUploadStringCompletedEventArgs e)
        {
            var device = e.UserState as WsDevice;

            if (e.Cancelled)
            {
                return;
            }

            // Removing the head before QueryMetadataForNextDevice runs makes the next queued
            // device the new head, whatever the outcome below.
            foundWsDevices.Remove(device);

            if (e.Error != null)
            {
                if (e.Error is WebException)
                {
                    var webException = e.Error as WebException;
                    if (webException.Status == WebExceptionStatus.ProtocolError)
                    {
                        if (((HttpWebResponse)webException.Response).StatusCode == System.Net.HttpStatusCode.NotFound)
                        {
                            Tracer.Trace("Webclient Error: Host not found:  [" + device.DeviceIPEndPoint.ToString() + "]");
                        }
                    }
                    else
                    {
                        if (webException.Status == WebExceptionStatus.NameResolutionFailure)
                        {
                            Tracer.Trace("Webclient Error: host name resolution failed for  [" + device.DeviceIPEndPoint.ToString() + "]");
                        }
                        else
                        {
                            Tracer.Trace("Webclient: WebException: " + webException.Status + " [" + device.DeviceIPEndPoint.ToString() + "]");
                        }
                    }
                }
                else
                {
                    Tracer.Trace("Webclient: Exception: " + e.Error + " [" + device.DeviceIPEndPoint.ToString() + "]");
                }
                // A failed device is dropped rather than retried in this round; the queue moves on
                // and the finished check runs as on success.
                QueryMetadataForNextDevice();
                CheckIfDiscoveryFinished();
                return;
            }

            if (string.IsNullOrWhiteSpace(e.Result))
            {
                Tracer.Trace("[WsDiscovery] {WebClientUploadStringCompleted} result is null");
                QueryMetadataForNextDevice();
                CheckIfDiscoveryFinished();
                return;
            }

            // BuildGenericDevice returns null on any failure. In that case the device is neither
            // cached nor reported, but the queue still advances.
            device.DeviceMetadataResponse = messageParser.ParseGetMetadataResponse(e.Result);
            var discoveredDevice = deviceBuilder.BuildGenericDevice(device);
            if (discoveredDevice != null)
            {
                try
                {
                    foundWsDevices.Remove(device);

                    string discoveryId = device.DeviceProbeResponse.Probes.FirstOrDefault().EndpointReferenceAddress;
                    // Stored under the same key UdpCallback checks, so later responses from this
                    // device reuse it instead of making another metadata request.
                    foundDevices[discoveryId] = discoveredDevice;

                    // Stamped with the current round so further responses in this round do not
                    // report it again.
                    discoveredDevice.LastSeenDiscoveryIndex = discoveryIndex;
                    discoveredDeviceCallback.Invoke(discoveredDevice);
                }
                catch (Exception ex)
                {
                    Tracer.Trace("[WsDiscovery] {WebClientUploadStringCompleted}, exception="+ex.Message);
                }
            }

            // Go for next queued device
            QueryMetadataForNextDevice();

            CheckIfDiscoveryFinished();
        }

        private void UdpClientSendMessageDone(object sender, UdpClientDoneEventArgs e)
        {
            CheckIfDiscoveryFinished();
        }

        private void CheckIfDiscoveryFinished()
        {
            // Only the UDP client's state is tested, not the metadata queue. The IsBusy test makes
            // the finished callback fire at most once per round, even though this runs after every
            // metadata completion.
            if (!udpClient.IsBusy && IsBusy)
            {
                IsBusy = false;

                Tracer.Trace("WSDiscoverer: Finished");
                OnDiscoveryFinished(true);
            }
        }

        private void OnDiscoveryFinished(bool success)
        {
            discoveryFinishedCallback(this, new DiscoveryFinishedArgs(success, string.Empty));
        }
    }
}
