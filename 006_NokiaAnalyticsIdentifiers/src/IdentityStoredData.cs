using System;
using System.Xml.Serialization;

namespace Nokia.Analytics.Identifiers
{
	/// <summary>
	/// Structure of data stored to/from disk
	/// </summary>
	[XmlRootAttribute(ElementName = "Nokia.Analytics.Identity")]
	public class IdentityStoredData
	{
		private string deviceId;
		
		/// <summary>
		/// Instantiates this class.
		/// </summary>
		internal IdentityStoredData()
		{
			// Starting empty lets callers test with IsNullOrEmpty and generate an identifier when
			// nothing was loaded.
			this.deviceId = String.Empty;
		}

		/// <summary>
		/// Gets / sets the device identifier
		/// </summary>
		[XmlElementAttribute(ElementName = "Device")]
		public string DeviceId
		{
			get
			{
				return this.deviceId;
			}
			
			set
			{
				// A null here is treated the same as empty by the caller and triggers
				// regeneration.
				this.deviceId = value;
			}
		}
    }
}
