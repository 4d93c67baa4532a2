using System;
using Windows.ApplicationModel.DataTransfer;

namespace Nokia.Entertainment.Music.Client.Models.Sharing
{
    /// <summary>
    /// The share contract's data request seen through IDataRequest, so the sharing model fills
    /// it without depending on the platform type.
    /// </summary>
    internal sealed class DataRequestAdapter : IDataRequest
    {
        private readonly DataRequest _request;

        public DataRequestAdapter(DataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            _request = request;
        }

        public string ApplicationName
        {
            get { return _request.Data.Properties.ApplicationName; }
        }

        public string Title
        {
            get { return _request.Data.Properties.Title; }
            set { _request.Data.Properties.Title = value; }
        }

        public string Description
        {
            get { return _request.Data.Properties.Description; }
            set { _request.Data.Properties.Description = value; }
        }

        public void FailWithDisplayText(string format)
        {
            _request.FailWithDisplayText(format);
        }

        public void SetUri(Uri uri)
        {
            _request.Data.SetUri(uri);
        }

        public void SetText(string text)
        {
            _request.Data.SetText(text);
        }
    }
}
