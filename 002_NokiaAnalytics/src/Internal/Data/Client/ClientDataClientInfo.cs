/*
 * Wraps the client's identity record so that its version, name, key and type are serialized as
 * part of ClientData. ClientData reads a Clone to compare versions and then swaps in the caller's
 * record with Set.
 */
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Data.Framework;

namespace Nokia.Analytics.Internal.Data.Client
{
	[DataContract]
	internal class ClientDataClientInfo : DataSubordinate
	{
		private ClientInfo clientInfo = new ClientInfo();

		public ClientDataClientInfo(ClientData controller)
			: base(controller)
		{
		}

		public ClientInfo Clone()
		{
			return this.clientInfo.Clone();
		}

		public void Set(ClientInfo clientInfo)
		{
			// Stores the given reference itself, so later changes to that object show through
			// these properties.
			this.clientInfo = clientInfo;
		}

		[DataMember]
		public string ClientVersion
		{
			get
			{
				string version;
				lock (this.ControllerLock)
				{
					version = this.clientInfo.Version;
				}
				return version;
			}
			set
			{
				lock (this.ControllerLock)
				{
					this.clientInfo.Version = value;
				}
			}
		}

		[DataMember]
		public string ClientName
		{
			get
			{
				string name;
				lock (this.ControllerLock)
				{
					name = this.clientInfo.Name;
				}
				return name;
			}
			set
			{
				lock (this.ControllerLock)
				{
					this.clientInfo.Name = value;
				}
			}
		}

		[DataMember]
		public string ClientKey
		{
			get
			{
				return this.clientInfo.Key;
			}
			set
			{
				this.clientInfo.Key = value;
			}
		}

		[DataMember]
		public ClientType ClientType
		{
			get
			{
				return this.clientInfo.Type;
			}
			set
			{
				this.clientInfo.Type = value;
			}
		}
	}
}
