// Stand-in for Windows.Security.ExchangeActiveSyncProvisioning.EasClientDeviceInformation (Windows
// Runtime): describes the stand-in machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Windows.Security.ExchangeActiveSyncProvisioning
{
    public sealed class EasClientDeviceInformation
    {
        public EasClientDeviceInformation()
        {
            this.FriendlyName = global::System.Environment.MachineName;
            this.Id = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(this.FriendlyName)));
        }

        public Guid Id { get; private set; }

        public string FriendlyName { get; private set; }

        public string OperatingSystem
        {
            get { return "WINDOWS"; }
        }

        public string SystemManufacturer
        {
            get { return "Stand-in"; }
        }

        public string SystemProductName
        {
            get { return "Tablet"; }
        }
    }
}
