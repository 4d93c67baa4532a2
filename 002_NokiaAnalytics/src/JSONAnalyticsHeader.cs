namespace Nokia.Analytics
{
  using System;
  using Nokia.Analytics.Internal.Constants;
  using System.Runtime.Serialization;

  /// <summary>
  /// Header data that identifies the Analytics Key and Source.
  /// </summary>
  [DataContract]
  internal class JSONAnalyticsHeader : IComparable
  {
    #region Data mebers

    /// <summary>
    /// Both keys are marked IsRequired, so they start empty rather than null and are always
    /// written.
    /// </summary>
    public JSONAnalyticsHeader()
    {
      this.ClientKey = string.Empty;
      this.ClientType = string.Empty;
    }

    public JSONAnalyticsHeader( JSONAnalyticsHeader source )
    {
      this.ClientKey = source.ClientKey;
      this.ClientType = source.ClientType;
    }

    /// <summary>
    /// Analtyics App Key. This must be always the first item in the Header.
    /// </summary>
    [DataMember( Name = "ak", IsRequired = true )]
    public string ClientKey { get; set; }

    /// <summary>
    /// The client key, under the name the classes shared with Nokia.InAppAnalytics use.
    /// </summary>
    [IgnoreDataMember]
    public string ApplicationKey { get { return this.ClientKey; } }

    /// <summary>
    /// Analtyics Source Type
    /// </summary>
    [DataMember( Name = "at", IsRequired = true )]
    public string ClientType { get; set; }

    #endregion

    #region IComparable

    public int CompareTo( object obj )
    {
      JSONAnalyticsHeader other = obj as JSONAnalyticsHeader;
      if (other == null)
      {
        // Unlike the other CompareTo methods, a null or foreign object sorts after this one.
        return -1;
      }

      int result = 0;
      // Culture-sensitive and case-sensitive, unlike the ordinal ignore-case comparison used for
      // the common fields.
      result = String.Compare( ClientKey, other.ClientKey );
      if (result != 0)
      { return result; }

      result = String.Compare( ClientType, other.ClientType );
      if (result != 0)
      { return result; }

      return 0;
    }

    #endregion
  }
}
