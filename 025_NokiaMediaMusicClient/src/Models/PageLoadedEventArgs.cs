/*
 * Event data for a loaded page: the page number and any error response, where a null response
 * means the request succeeded.
 */
using System;
using Nokia.Music;

namespace Nokia.Media.MusicClient.Models
{
    public class PageLoadedEventArgs : EventArgs
    {
        public int Page { get; set; }

        public bool RequestSuccessful
        {
            get { return ErrorResponse == null; }
        }

        public Response ErrorResponse { get; set; }
    }
}
