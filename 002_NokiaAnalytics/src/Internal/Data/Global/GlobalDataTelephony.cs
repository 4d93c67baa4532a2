/*
 * Stores device telephony identifiers for a global data controller, each behind the controller's
 * shared lock, so reads and writes line up with those of other subordinates of that controller;
 * only IMEI is part of the data contract, while the home and network country and network codes
 * stay out of serialized output.
 */
using Nokia.Analytics.Internal.Data.Framework;
using System;
using System.Runtime.Serialization;

namespace Nokia.Analytics.Internal.Data.Global
{
    [DataContract]
    class GlobalDataTelephony : DataSubordinate
    {
        /// <summary>
        /// All five fields start as empty strings rather than null, so a getter called before any
        /// set returns an empty string.
        /// </summary>
        private String imei = String.Empty;
        private String homeMcc = String.Empty;
        private String homeMnc = String.Empty;
        private String networkMcc = String.Empty;
        private String networkMnc = String.Empty;

        /// <summary>
        /// The controller is passed up as a DataController; its Lock becomes the ControllerLock
        /// taken by every accessor below.
        /// </summary>
        public GlobalDataTelephony(GlobalData controller)
            : base((DataController)controller)
        {
        }

        [DataMember]
        public String IMEI
        {
            get
            {
                // Returning inside the lock still releases it, because lock expands to a
                // try/finally around Monitor.
                lock (ControllerLock)
                {
                    return imei;
                }
            }
            set
            {
                lock (ControllerLock)
                {
                    imei = value;
                }
            }
        }

        /// <summary>
        /// Marked IgnoreDataMember, like the other three code properties, so it is left out when
        /// this object is serialized.
        /// </summary>
        [IgnoreDataMember]
        public String HomeMCC
        {
            get
            {
                lock (ControllerLock)
                {
                    return homeMcc;
                }
            }
            set
            {
                lock (ControllerLock)
                {
                    homeMcc = value;
                }
            }
        }

        [IgnoreDataMember]
        public String NetworkMCC
        {
            get
            {
                lock (ControllerLock)
                {
                    return networkMcc;
                }
            }
            set
            {
                lock (ControllerLock)
                {
                    networkMcc = value;
                }
            }
        }

        [IgnoreDataMember]
        public String HomeMNC
        {
            get
            {
                lock (ControllerLock)
                {
                    return homeMnc;
                }
            }
            set
            {
                lock (ControllerLock)
                {
                    homeMnc = value;
                }
            }
        }

        [IgnoreDataMember]
        public String NetworkMNC
        {
            get
            {
                lock (ControllerLock)
                {
                    return networkMnc;
                }
            }
            set
            {
                lock (ControllerLock)
                {
                    networkMnc = value;
                }
            }
        }
    }
}
