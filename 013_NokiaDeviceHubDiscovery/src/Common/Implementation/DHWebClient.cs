/*
 * Adds a timeout to WebClient's asynchronous string download and POST upload. Each request starts
 * the shared ITimer for Timeout milliseconds, and if the timer fires first, TimerCancel cancels
 * the request. Either way, WebClient's completion handler stops the timer and raises the result
 * again as a DH event. Subscribers get one completion per accepted request, with Cancelled set
 * when the timeout cut the request off.
 */
using System;
using System.Net;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    /// <summary>
    /// Implements web client interface using WebClient
    /// </summary>
    public class DHWebClient : IWebClient
    {
        private const string HTTP_POST_METHOD = "POST";

        private WebClient webClient;
        private ITimer timer;

        public DHWebClient(WebClient netWebClient, ITimer inTimer, int timeout)
        {
            Timeout = timeout;
            webClient = netWebClient;
            timer = inTimer;

            webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(WebClientDownloadStringCompleted);
            webClient.UploadStringCompleted += new UploadStringCompletedEventHandler(WebClientUploadStringCompleted);
        }

        public event DHDownloadStringCompletedEventHandler DownloadStringCompleted;

        public event DHUploadStringCompletedEventHandler UploadStringCompleted;

        public WebHeaderCollection Headers
        {
            get
            {
                return webClient.Headers;
            }
        }

        public bool IsBusy
        {
            get
            {
                return webClient.IsBusy;
            }
        }

        public int Timeout
        {
            get;
            set;
        }

        public void Reset()
        {
            // The cancelled client stays subscribed, so its cancellation still reaches the
            // handlers below, which stop the timer.
            webClient.CancelAsync();
            ReStart();
        }

        public void CancelAsync()
        {
            webClient.CancelAsync();
        }

        public void DownloadStringAsync(Uri address, object userToken)
        {
            // A request made while another is running is dropped silently: there is no exception
            // and no completion event.
            if (webClient.IsBusy)
            {
                return;
            }
            webClient.DownloadStringAsync(address, userToken);
            // Started after the request is issued, so the countdown covers only the running
            // request. For example, a Timeout of 30000 cancels it after 30 seconds.
            timer.Start(new Action<object>(TimerCancel), Timeout, null);
        }

        public void UploadStringAsync(Uri address, string content, object userToken)
        {
            if (webClient.IsBusy)
            {
                return;
            }
            // Content is always sent with POST.
            webClient.UploadStringAsync(address, HTTP_POST_METHOD, content, userToken);
            timer.Start(new Action<object>(TimerCancel), Timeout, null);
        }

        private void ReStart()
        {
            // The new client starts with empty Headers, so headers set earlier must be set again
            // after Reset.
            webClient = new WebClient();

            webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(WebClientDownloadStringCompleted);
            webClient.UploadStringCompleted += new UploadStringCompletedEventHandler(WebClientUploadStringCompleted);
        }

        private void TimerCancel(object userState)
        {
            // On expiry, cancelling makes WebClient raise its completed event with Cancelled set
            // to true.
            CancelAsync();
        }

        private void WebClientDownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Stopped before subscribers run, so this timeout cannot fire into a later request
            // they start.
            timer.Stop();
            if (DownloadStringCompleted != null)
            {
                DownloadStringCompleted(this, new DHDownloadStringCompletedEventArgs(e));
            }
        }

        private void WebClientUploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            timer.Stop();
            if (UploadStringCompleted != null)
            {
                UploadStringCompleted(this, new DHUploadStringCompletedEventArgs(e));
            }
        }
    }
}
