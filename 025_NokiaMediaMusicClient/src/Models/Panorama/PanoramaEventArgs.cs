/*
 * Event data for the home view, carrying the loaded view or an optional HTTP error status.
 */
using System;
using System.Net;
using Nokia.Music.Private.Views;

namespace Nokia.Media.MusicClient.Models.Panorama
{
    public class PanoramaEventArgs : EventArgs
    {
        public HttpStatusCode? ErrorStatus { get; set; }

        public HomeView HomeView { get; set; }
    }
}
