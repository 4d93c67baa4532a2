namespace Nokia.Analytics
{
  using System;
  using System.Runtime.Serialization;
  using Internal.Serialization;

  /// <summary>
  /// The root object of a CCS configuration. 
  /// </summary>
  [DataContract]
  internal class JSONCCSEnvelope
  {
    /// <summary>
    /// Creates a JSONCCSEnvelope with default values.
    /// </summary>
    public JSONCCSEnvelope()
    {
      this.Storage = new JSONCCSStorage();
      this.Logging = new JSONCCSLogging();
      this.Server = new JSONCCSServer();
      this.Metrics = new JSONCCSMetrics();
    }

    /// <summary>
    /// Creates a JSONCCSEnvelope object with values received from AAC.
    /// </summary>
    /// <param name="jsonData">Expects a string in Json format.</param>
    public JSONCCSEnvelope( String jsonData )
    {
      // The empty, null and unparseable cases all end up as defaults, so the constructor never
      // leaves members null.
      this.UpdateConfigurationFromServerResponse( jsonData );
    }

    /// <summary>
    /// Will update the configuration as received from the AAC.
    /// </summary>
    /// <param name="jsonData">Received configuration from the AAC.</param>
    public void UpdateConfigurationFromServerResponse( String jsonData )
    {
      bool isExpirationDisabled = false;

      // With no payload, defaults are used and expiration is set to -1 to mark the configuration
      // as not from the server.
      if (string.IsNullOrEmpty( jsonData ))
      {       
        this.ResetMembers();
        isExpirationDisabled = true;
      }
      else
      {
        // Deserializes into a temporary and copies its sections across, so this instance keeps its
        // own identity.
        JSONCCSEnvelope responseEnvelope = NACSerializerFactory.JsonSerializerMicrosoft.Deserialize( jsonData, typeof( JSONCCSEnvelope ) ) as JSONCCSEnvelope;

        if (null != responseEnvelope)
        {
          this.Storage = responseEnvelope.Storage;
          this.Logging = responseEnvelope.Logging;
          this.Server = responseEnvelope.Server;
          // A missing metrics section turns every category off (all null), instead of using the
          // all-enabled DefaultInstance.
          this.Metrics = responseEnvelope.Metrics ?? new JSONCCSMetrics(null, null, null);
          // Without a server URL and version, the configuration is kept but never expires.
          if (null == this.Server
            || null == this.Server.URL
            || null == this.Server.Version)
          {
            isExpirationDisabled = true;
          }
        }
        else
        {
          this.ResetMembers();
          isExpirationDisabled = true;
        }
        // Replaces any section the server omitted, which deserialization leaves null, with
        // defaults.
        this.TestMembersAreInitialized();
      }

      if (isExpirationDisabled)
      {
        // -1 marks the configuration as non-expiring. This runs after TestMembersAreInitialized,
        // so Server is never null here.
        this.Server.Expiration = -1;
      }
    }

    /// <summary>
    /// Initializes members
    /// </summary>
    private void ResetMembers()
    {
      this.Storage = new JSONCCSStorage();
      this.Logging = new JSONCCSLogging();
      this.Server = new JSONCCSServer();
      this.Metrics = new JSONCCSMetrics(null, null, null);
    }

    /// <summary>
    /// Tests that members are not nill
    /// </summary>
    private void TestMembersAreInitialized()
    {
      try
      {
        // The property read exists only to throw NullReferenceException when the section is null.
        int size = this.Storage.MaximumCacheSize;
      }
      catch
      {
        this.Storage = new JSONCCSStorage();
      }
      try
      {
        bool anonymous = this.Logging.AlwaysAnonymous;
      }
      catch
      {
        this.Logging = new JSONCCSLogging();
      }
      try
      {
        int expiration = this.Server.Expiration;
      }
      catch
      {
        this.Server = new JSONCCSServer();
      }
    }

    /// <summary>
    /// Storage configuration values.
    /// </summary>
    [DataMember( Name = "storage" )]
    public JSONCCSStorage Storage { get; set; }

    /// <summary>
    /// Logging configuration values
    /// </summary>
    [DataMember( Name = "logging" )]
    public JSONCCSLogging Logging { get; set; }

    /// <summary>
    /// AAC backend server configuration values.
    /// </summary>
    [DataMember( Name = "server" )]
    public JSONCCSServer Server { get; set; }

    /// <summary>
    /// Configuration values for Client Metrics.
    /// </summary>
    [DataMember( Name = "metrics" )]
    public JSONCCSMetrics Metrics { get; set; }
  }
}
