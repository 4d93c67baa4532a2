namespace Nokia.Analytics
{
  using System;
  using System.ComponentModel;
  using System.Runtime.Serialization;

  /// <summary>
  /// Data that is common for a <code>JSONAnalyticsEnvelope</code>
  /// </summary>
  [DataContract]
  internal class JSONAnalyticsCommonFields : IComparable
  {
    #region Data mebers

    /// <summary>
    /// Every string starts empty rather than null. The separate MCC and MNC parts are not
    /// initialized and stay null.
    /// </summary>
    public JSONAnalyticsCommonFields()
    {
      this.DeviceType = String.Empty;
      this.MobileIdentity = String.Empty;
      this.UserIdentity = String.Empty;
      this.ClientName = String.Empty;
      this.ClientVersion = String.Empty;
      this.HomeMCCMNC = String.Empty;
      this.CellMCCMNC = String.Empty;
      this.PlatformName = String.Empty;
      this.PlatformVersion = String.Empty;
      this.ApiVersion = String.Empty;
      this.ApplicationLanguage = String.Empty;
    }

    /// <summary>
    /// Copies only the serialized fields; the split MCC and MNC parts are not carried over.
    /// </summary>
    public JSONAnalyticsCommonFields( JSONAnalyticsCommonFields source )
    {
      this.DeviceType = source.DeviceType;
      this.MobileIdentity = source.MobileIdentity;
      this.UserIdentity = source.UserIdentity;
      this.ClientName = source.ClientName;
      this.ClientVersion = source.ClientVersion;
      this.HomeMCCMNC = source.HomeMCCMNC;
      this.CellMCCMNC = source.CellMCCMNC;
      this.PlatformName = source.PlatformName;
      this.PlatformVersion = source.PlatformVersion;
      this.ApiVersion = source.ApiVersion;
      this.ApplicationLanguage = source.ApplicationLanguage;
    }

    /// <summary>
    /// Type of the device.
    /// </summary>
    [DataMember( Name = "dt" )]
    public String DeviceType { get; set; }

    /// <summary>
    /// User identity. Can be random generated id for anonymity
    /// </summary>
    [DataMember( Name = "ui" )]
    [DefaultValue( "" )]
    public String UserIdentity { get; set; }

    /// <summary>
    /// Platform name
    /// </summary>
    [DataMember( Name = "pn" )]
    public String PlatformName { get; set; }

    /// <summary>
    /// Platform version
    /// </summary>
    [DataMember( Name = "pv" )]
    public String PlatformVersion { get; set; }

    /// <summary>
    /// Optional user identification. Can be random generated id for anonymity
    /// </summary>
    [DataMember( Name = "mi" )]
    public String MobileIdentity { get; set; }

    /// <summary>
    /// Name of the client application
    /// </summary>
    [DataMember( Name = "an" )]
    public String ClientName { get; set; }
    /// <summary>
    /// Client version
    /// </summary>
    [DataMember( Name = "av" )]
    public String ClientVersion { get; set; }

    /// <summary>
    /// Application language; serialized as "al" and defaults to an empty string.
    /// </summary>
    [DataMember( Name = "al" )]
    [DefaultValue( "" )]
    public String ApplicationLanguage { get; set; }

    /// <summary>
    /// Home mobile country code.
    /// </summary>
    [IgnoreDataMember]
    public String HomeMCC { get; set; }

    /// <summary>
    /// Home mobile network code.
    /// </summary>
    [IgnoreDataMember]
    public String HomeMNC { get; set; }

    /// <summary>
    /// Home MCC and MNC
    /// </summary>    
    /// <remarks>
    /// Combined home MCC and MNC codes.
    /// </remarks>
    [DataMember( Name = "cr" )]
    [DefaultValue( "" )]
    public String HomeMCCMNC { get; set; }

    /// <summary>
    /// Cell mobile country code.
    /// </summary>
    [IgnoreDataMember]
    public String CellMCC { get; set; }

    /// <summary>
    /// Cell mobile network code.
    /// </summary>
    [IgnoreDataMember]
    public String CellMNC { get; set; }

    /// <summary>
    /// Cell MCC and MNC
    /// </summary>
    /// <remarks>
    /// Combined cell MCC and MNC codes.
    /// </remarks>
    [DataMember( Name = "rc" )]
    [DefaultValue( "" )]
    public String CellMCCMNC { get; set; }

    /// <summary>
    /// SDK version included in the Analytics
    /// </summary>
    [DataMember( Name = "nv" )]
    public String ApiVersion { get; set; }

    #endregion

    #region IComparable

    /// <summary>
    /// Ordering is case-insensitive and ordinal, field by field in a fixed order, and the first
    /// difference wins. Changing the order changes how envelopes sort. Null sorts before any
    /// string.
    /// </summary>
    public int CompareTo( object obj )
    {
      JSONAnalyticsCommonFields other = obj as JSONAnalyticsCommonFields;
      if (other == null)
      {
        return 1;
      }

      int result = 0;
      // Identities come first, so envelopes from the same user or device group together.
      result = String.Compare( UserIdentity, other.UserIdentity, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( MobileIdentity, other.MobileIdentity, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( ApiVersion, other.ApiVersion, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( ClientName, other.ClientName, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( ClientVersion, other.ClientVersion, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( PlatformVersion, other.PlatformVersion, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( DeviceType, other.DeviceType, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( PlatformName, other.PlatformName, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( ApplicationLanguage, other.ApplicationLanguage, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( HomeMCCMNC, other.HomeMCCMNC, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      result = String.Compare( CellMCCMNC, other.CellMCCMNC, StringComparison.OrdinalIgnoreCase );
      if (result != 0)
      { return result; }

      // All compared fields match. The split MCC and MNC parts are ignored.
      return 0;
    }

    #endregion
  }
}
