/*
 * Stores persisted global settings: an application language string and an analytics version
 * string, each read and written under the controller lock. The obsolete consent property stores
 * nothing itself. It passes reads and writes through to the secondary consent status in the owning
 * GlobalData's privacy data and takes the same controller lock around that access.
 */
namespace Nokia.Analytics.Internal.Data.Global
{
	using Nokia.Analytics.Internal.Data.Framework;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.Serialization;
	using System.Threading;

	[DataContract]
	internal class GlobalDataPersistent : DataSubordinate
	{
	    /// <summary>
	    /// Both fields start as the empty string when the object is constructed; the setters accept
	    /// null without checking.
	    /// </summary>
	    private string appLanguage = string.Empty;
        private string apiVersion = string.Empty;

		/// <summary>
		/// This accepts any DataController, but the consent property casts it to GlobalData, so
		/// that property works only when the controller is a GlobalData.
		/// </summary>
		public GlobalDataPersistent(DataController controller) : base(controller) { }

		[DataMember]
		public string ApplicationLanguage
		{
			[DebuggerStepThrough]
			[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "This base class does not have a finalizer.")]
			get
			{
				// The null default is overwritten before the return; taking the lock makes the
				// read see the value last written by a setter on another thread.
				string __temp__ = null;
				bool taken = false;
				try
				{
					Monitor.Enter(ControllerLock, ref taken);
					__temp__ = this.appLanguage;
					return __temp__;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(ControllerLock);
					}
				}
			}

			[DebuggerStepThrough]
			[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "This base class does not have a finalizer.")]
			set
			{
				bool taken = false;
				try
				{
					Monitor.Enter(ControllerLock, ref taken);
					this.appLanguage = value;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(ControllerLock);
					}
				}
			}
		}

		[DataMember]
		public string AnalyticsVersion
		{
			[DebuggerStepThrough]
			[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "This base class does not have a finalizer.")]
			get
			{
				string __temp__ = null;
				bool taken = false;
				try
				{
					Monitor.Enter(ControllerLock, ref taken);
					// AnalyticsVersion is backed by the apiVersion field.
					__temp__ = this.apiVersion;
					return __temp__;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(ControllerLock);
					}
				}
			}

			[DebuggerStepThrough]
			[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "This base class does not have a finalizer.")]
			set
			{
				bool taken = false;
				try
				{
					Monitor.Enter(ControllerLock, ref taken);
					this.apiVersion = value;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(ControllerLock);
					}
				}
			}
		}

        /// <summary>
	    /// This property is redundant, and only still here to satisfy upwards API.
	    /// Users and developers should not interface it.
	    /// </summary>
	    [DataMember]
	    [System.Obsolete("See GlobalData.Privacy.ConsentStatus.SecondaryConsentStatus")]
	    public AnalyticsConsentStatus ApplicationSpecificConsentStatus
		{
			[DebuggerStepThrough]
			[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "This base class does not have a finalizer.")]
			get
			{
			    // The cast runs before the lock is taken and throws InvalidCastException when the
			    // controller is not a GlobalData.
			    var gData = (GlobalData)this.Controller;

				// NotYetSet is always overwritten before the return, so the result comes from
				// GlobalData.
				AnalyticsConsentStatus __temp__ = AnalyticsConsentStatus.NotYetSet;
				bool taken = false;
				try
				{
					Monitor.Enter(this.ControllerLock, ref taken);
				    __temp__ = gData.Privacy.ConsentStatus.SecondaryConsentStatus;
					return __temp__;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(this.ControllerLock);
					}
				}
			}

			[DebuggerStepThrough]
			[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "This base class does not have a finalizer.")]
			set
			{
			    var gData = (GlobalData)this.Controller;

				bool taken = false;
				try
				{
					Monitor.Enter(this.ControllerLock, ref taken);
					// Writing here changes the consent status seen through GlobalData.Privacy
					// directly; this object keeps no copy.
					gData.Privacy.ConsentStatus.SecondaryConsentStatus = value;
				}
				finally
				{
					if (taken)
					{
						Monitor.Exit(this.ControllerLock);
					}
				}
			}
		}
	}
}
