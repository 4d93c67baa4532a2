/*
 * Groups one payload's header, common fields, identifiers, events, counters and custom parameters
 * under short JSON member names. Identifiers are managed through AddIdentifier, GetIdentifier,
 * RemoveIdentifier and ClearIdentifiers. Each add first removes any identifier with the same key,
 * compared ignoring case. CompareTo orders envelopes by header, then common fields, then
 * identifier membership, and JSONAnalytics relies on it for its own ordering.
 */
namespace Nokia.Analytics
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.Serialization;
  using Internal.Constants;
  using Internal.Validation;

  /// <summary>
  /// Envelope for JSON representations of analytics data.
  /// </summary>
  [DataContract]
  internal class JSONAnalyticsEnvelope : IComparable
  {
    #region Data mebers

    /// <summary>
    /// Both constructors replace this initial dictionary, and the CustomParameters property reads
    /// and writes this field directly.
    /// </summary>
    private Dictionary<String, Object> customParameters = new Dictionary<String, Object>();

    public JSONAnalyticsEnvelope()
    {
      this.Header = new JSONAnalyticsHeader();
      this.CommonFields = new JSONAnalyticsCommonFields();
      this.Events = new List<JSONAnalyticsEvent>();
      this.Counters = new List<JSONAnalyticsCounter>();
      this.CustomParameters = new Dictionary<string,object>();
      this.Identifiers = new List<JSONAnalyticsIdentifier>();
    }

    public JSONAnalyticsEnvelope( JSONAnalyticsEnvelope source )
    {
      this.Header = new JSONAnalyticsHeader( source.Header );
      this.CommonFields = new JSONAnalyticsCommonFields( source.CommonFields );
      // The new lists and dictionary are separate containers, but they hold the same event,
      // counter, identifier and parameter objects as the source, so changing an item inside one
      // envelope shows in the other.
      this.Events = new List<JSONAnalyticsEvent>( source.Events );
      this.Counters = new List<JSONAnalyticsCounter>( source.Counters );
      this.CustomParameters = new Dictionary<string, object>( source.CustomParameters );
      this.Identifiers = new List<JSONAnalyticsIdentifier>( source.Identifiers );
    }

    /// <summary>
    /// Analytics header sub-object. NOTE: THIS OBJECT MUST BE FIRST IN THE ENVELOPE.
    /// </summary>
    [DataMember( Name = "h" )]
    public JSONAnalyticsHeader Header { get; set; }

    /// <summary>
    /// Common fields of the envelope.
    /// </summary>
    [DataMember( Name = "c" )]
    public JSONAnalyticsCommonFields CommonFields { get; set; }

    /// <summary>
    /// List of identifiers for the envelope. If any one identifier from the list is Blacklisted
    /// then the whole envelope is blacklisted.
    /// </summary>
    [DataMember( Name = "ids" )]
    public List<JSONAnalyticsIdentifier> Identifiers { get; set; }

    /// <summary>
    /// Events contained in this envelope.
    /// </summary>
    [DataMember( Name = "b" )]
    public List<JSONAnalyticsEvent> Events { get; set; }

    /// <summary>
    /// Counters contained in this envelope.
    /// </summary>
    [DataMember( Name = "n" )]
    public List<JSONAnalyticsCounter> Counters { get; set; }

    /// <summary>
    /// Dictionary of custom parameters to give some context as to what was running when a crash occurred.
    /// </summary>
    [DataMember( Name = "tt" )]
    public Dictionary<String, Object> CustomParameters
    {
      get { return this.customParameters; }
      set { this.customParameters = value; }
    }

    #endregion

    public void AddIdentifier( String key, String type, String value )
    {
      // A null or empty value adds nothing and leaves any identifier already stored under the key
      // in place.
      if (String.IsNullOrEmpty( value ))
      { return; }

      // No need to send type as string, so clear it
      if (String.Compare( type, "string", StringComparison.OrdinalIgnoreCase ) == 0)
      {
        // The type "string" is dropped in any casing, so the identifier goes out with an empty
        // type.
        type = String.Empty;
      }

      // Validation may rewrite value through the ref argument, using
      // IdentifierConstants.MaximumIdentifierLength, before the identifier is built.
      ApiStringValidation.Validate( ref value, true, IdentifierConstants.MaximumIdentifierLength, false, null );
      JSONAnalyticsIdentifier identifierInstance = new JSONAnalyticsIdentifier( key, type, value );

      // Removing first keeps one identifier per key when additions go through these methods, so
      // adding "Id" after "ID" replaces it. RemoveIdentifier throws on an empty key, so a null or
      // empty key with a non-empty value raises ArgumentOutOfRangeException.
      RemoveIdentifier( key );
      this.Identifiers.Add( identifierInstance );
    }

    public void AddIdentifier( String key, String value )
    {
      if (String.IsNullOrEmpty( value ))
      { return; }

      ApiStringValidation.Validate( ref value, true, IdentifierConstants.MaximumIdentifierLength, false, null );
      JSONAnalyticsIdentifier identifierInstance = new JSONAnalyticsIdentifier( key, value );

      RemoveIdentifier( key );
      this.Identifiers.Add( identifierInstance );
    }

    public JSONAnalyticsIdentifier GetIdentifier( String key )
    {
      JSONAnalyticsIdentifier identity = null;
      foreach (JSONAnalyticsIdentifier id in this.Identifiers)
      {
        if (String.Compare( id.Key, key, StringComparison.OrdinalIgnoreCase ) == 0)
        {
          // Returns a copy, so changes made by the caller do not reach the stored identifier; the
          // result is null when no key matches ignoring case.
          identity = new JSONAnalyticsIdentifier( id );
          break;
        }
      }
      return identity;
    }

    public void RemoveIdentifier( String key )
    {
      if (String.IsNullOrEmpty( key ))
      {
        throw new ArgumentOutOfRangeException( "key", "Identifier key can't be empty.");
      }

      JSONAnalyticsIdentifier identity = null;
      foreach (JSONAnalyticsIdentifier id in this.Identifiers)
      {
        if (String.Compare( id.Key, key, StringComparison.OrdinalIgnoreCase ) == 0)
        {
          identity = id;
          break;
        }
      }
      // Only the first match is removed, and a missing key is not an error.
      if (null != identity)
      {
        this.Identifiers.Remove( identity );
      }
    }

    public void ClearIdentifiers()
    {
      this.Identifiers.Clear();
    }

    #region IComparable

    public int CompareTo( object obj )
    {
      JSONAnalyticsEnvelope other = obj as JSONAnalyticsEnvelope;
      if (other == null)
      {
        return 1;
      }

      int result = this.Header.CompareTo( other.Header );
      if (result != 0)
      { return result; }

      result = this.CommonFields.CompareTo( other.CommonFields );
      if (result != 0)
      { return result; }

      // The check passes only when every identifier here is found in other by List.Contains, so
      // the identifier type's equality decides. Identifiers present only in other do not change
      // the result, and any miss yields 1.
      foreach (JSONAnalyticsIdentifier id in this.Identifiers)
      {
        if (!other.Identifiers.Contains( id ))
        {
          return 1;
        }
      }

      return 0;
    }

    #endregion
  }
}
