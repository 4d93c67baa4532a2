/*
 * Wraps a share data request: title, description and application name, setting a URI or text, or
 * failing with display text.
 */
using System;
using Windows.ApplicationModel.DataTransfer;

namespace Nokia.Entertainment.Music.Client.Models.Sharing
{
    internal interface IDataRequest
    {
        void FailWithDisplayText(string format);

        string ApplicationName { get; }

        string Title { get; set; }

        string Description { get; set; }

        void SetUri(Uri uri);

        void SetText(string text);
    }
}
