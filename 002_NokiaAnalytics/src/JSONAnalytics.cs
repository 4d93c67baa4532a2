/*
 * Holds one analytics payload for the telemetry service: an envelope that is serialized, plus a
 * local list of source file names that is left out of serialization. Copies are made through the
 * copy constructor. SeedCommonProperties fills the device and SDK fields, and
 * JSONAnalyticsToString turns the object into JSON text. Ordering between payloads is handed to
 * the envelope's comparison.
 */
namespace Nokia.Analytics
{
  using System;
  using System.Collections.Generic;
  using Internal.Serialization;
  using System.Runtime.Serialization;
  using Nokia.Analytics.Internal.Constants;
  using Nokia.Analytics.Internal;
  using Internal.Platform;
  using JsonProtocolConstants = Nokia.InAppAnalytics.Internal.Constants.JsonProtocolConstants;

  /// <summary>
  /// Analytics object that is sent to the telemetry service.
  /// </summary>
  [DataContract]
  internal class JSONAnalytics : IComparable
  {
    #region Data

    private List<string> sourceFiles;

    #endregion

    #region Data mebers

    public JSONAnalytics()
    {
      this.Envelope = new JSONAnalyticsEnvelope();
      this.SourceFiles = new List<string>();
    }

    public JSONAnalytics( JSONAnalytics source )
    {
      // Any failure while copying the envelope, including a null source or a null source envelope,
      // falls back to a fresh empty envelope instead of propagating.
      try
      {
        this.Envelope = new JSONAnalyticsEnvelope( source.Envelope );
      }
      catch (Exception)
      {
        this.Envelope = new JSONAnalyticsEnvelope();
      }

      try
      {
        // The list is copied so the new object can change its file names without touching the
        // source; a null source yields an empty list.
        this.SourceFiles = new List<string>( source.SourceFiles );
      }
      catch (Exception)
      {
        this.SourceFiles = new List<string>();
      }
    }

    /// <summary>
    /// Envelope containing various data sections
    /// </summary>
    [DataMember( Name = "e" )]
    public JSONAnalyticsEnvelope Envelope { get; set; }

    /// <summary>
    /// Internal list of file names.
    /// </summary>
    [IgnoreDataMemberAttribute]
    public List<string> SourceFiles
    {
      get
      {
        // Lazy creation means callers never get null, even after the setter was given null.
        if (this.sourceFiles == null)
          this.sourceFiles = new List<string>();

        return this.sourceFiles;
      }
      set
      {
        this.sourceFiles = value;
      }
    }

    #endregion

    /// <summary>
    /// Seeds the sdk version device type, platform name and platform version to the common properties
    /// </summary>
    public void SeedCommonProperties()
    {
      this.Envelope.CommonFields.ApiVersion = PlatformAssembly.GetNokiaAnalyticsVersionString();
      // The two values are joined with one space, so maker X and model Y give "X Y".
      this.Envelope.CommonFields.DeviceType = PlatformInfo.DeviceManufacturer + " " + PlatformInfo.DeviceName;
      this.Envelope.CommonFields.PlatformName = JsonProtocolConstants.PLATFORM_NAME;
      this.Envelope.CommonFields.PlatformVersion = PlatformInfo.OSVersion;
    }

    public static String JSONAnalyticsToString( JSONAnalytics sourceObject )
    {
      return NACSerializerFactory.JsonSerializer.Serialize( sourceObject );
    }

    #region IComparable

    public int CompareTo( object obj )
    {
      JSONAnalytics other = obj as JSONAnalytics;
      if (other == null)
      {
        // A null or non-JSONAnalytics argument sorts this object after it; source files never
        // affect the order.
        return 1;
      }

      return this.Envelope.CompareTo( other.Envelope );
    }

    #endregion
  }
}
