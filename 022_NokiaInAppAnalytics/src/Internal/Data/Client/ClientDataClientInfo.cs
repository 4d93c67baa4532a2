/*
 * Wraps one ClientInfo for ClientData and exposes its version, name, key and type as serializable
 * members. Version and name are read and written under the controller lock; key and type are
 * accessed without it.
 */
using System;
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Data.Framework;

namespace Nokia.InAppAnalytics.Internal.Data.Client
{
    [DataContract]
	class ClientDataClientInfo : DataSubordinate
	{
	    private ClientInfo clientInfo = new ClientInfo();

        public ClientDataClientInfo(ClientData controller) : base(controller)
        {

        }

		[DataMember]
		public string ClientVersion
		{
			get 
			{
				string ret = null;
				lock(ControllerLock)
				{
					ret = clientInfo.Version;
				}
				return ret;
			}
			set 
			{
				lock(ControllerLock)
				{
					clientInfo.Version = value;
				}
			}
		}
		
		[DataMember]
		public string ClientName
		{
			get 
			{
				string ret = null;
				lock(ControllerLock)
				{
					ret = clientInfo.Name;
				}
				return ret;
			}
			set 
			{
				lock(ControllerLock)
				{
					clientInfo.Name = value;
				}
			}
		}
		
		[DataMember]
		public string ClientKey
		{
			get 
			{
                return clientInfo.Key;
			}
			set 
			{
			    clientInfo.Key = value;
			}
		}

		[DataMember]
		public ClientType ClientType
		{
			get
			{
                return clientInfo.Type;
			}
			set
			{
			    clientInfo.Type = value;
			}
		}


	    public override string ToString()
	    {
            return clientInfo.ToString();
	    }

	    public ClientInfo Clone()
	    {
	        return clientInfo.Clone();
	    }

        /// <summary>
        /// Keeps the caller's object rather than copying it, which is why ClientData clones the old
        /// value before calling this.
        /// </summary>
        public void Set(ClientInfo clientInfo)
        {
            this.clientInfo = clientInfo;
        }
	}
}
