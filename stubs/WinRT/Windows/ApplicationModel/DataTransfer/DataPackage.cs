// Stand-in for Windows.ApplicationModel.DataTransfer.DataPackage (Windows Runtime): the data an app
// shares (text and a link are what the project sets).
using System;

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataPackage
    {
        public DataPackage()
        {
            this.Properties = new DataPackagePropertySet();
        }

        public DataPackagePropertySet Properties { get; private set; }

        /// <summary>The text set with SetText (host reads it).</summary>
        public string Text { get; private set; }

        /// <summary>The link set with SetUri (host reads it).</summary>
        public Uri Uri { get; private set; }

        public void SetText(string value)
        {
            this.Text = value;
        }

        public void SetUri(Uri value)
        {
            this.Uri = value;
        }
    }
}
