/*
 * Contract for opening a web browser at a URI.
 */
using System;

namespace Nokia.DeviceHub.Wrappers
{
    // Describes a WebBrowserTask 
    public interface IWebBrowserTask
    {
        Uri Uri { get; set; }
        void Show();
    }
}
