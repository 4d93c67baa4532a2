using System;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Validation;

namespace Nokia.InAppAnalytics
{
  /// <summary>
  /// The instantiation path used by <see cref="Analytics"/>.
  /// This object contains immutable values supplied by the application.
  /// </summary>
  public class AnalyticsInstantiationData
  {
    private readonly ClientInfo clientInfo;

    /// <summary>
    /// Initializes a new instance of the AnalyticsInstantiationData.
    /// </summary>
    /// <param name="clientKey">The client's key.</param>
    /// <param name="clientName">The client's name.</param>
    /// <param name="clientVersion">The client's version.</param>
    /// <param name="clientType">
    /// The client type, within the analytics context; let it default if unsure.
    /// </param>
    public AnalyticsInstantiationData(string clientKey, string clientName, string clientVersion, ClientType clientType = ClientType.Application)
    {
      // Validation runs in the constructor, so invalid key, name or version values fail at
      // construction.
      this.clientInfo = new ClientInfo(clientKey, clientType, clientName, clientVersion);
      this.clientInfo.Validate();
    }

    /// <summary>
    /// The client's key.
    /// </summary>
    public string ClientKey
    {
      get
      {
        return this.clientInfo.Key;
      }
    }

    /// <summary>
    /// The client's name. Up to 32 characters.
    /// </summary>
    public string ClientName
    {
      get
      {
        return this.clientInfo.Name;
      }

      set
      {
        string val = value;
        // The same limit of 32 characters applies on assignment as in the summary; the validated
        // value may be adjusted through ref before it is stored.
        ApiStringValidation.Validate(ref val, true, ApiLimitationConstants.MAXIMUM_CLIENT_NAME_LENGTH, true);
        this.clientInfo.Name = val;
      }
    }

    /// <summary>
    /// The client's version. Up to 32 characters.
    /// </summary>
    public string ClientVersion
    {
      get
      {
        return this.clientInfo.Version;
      }

      set
      {
        string val = value;
        ApiStringValidation.Validate(ref val, true, ApiLimitationConstants.MAXIMUM_CLIENT_VERSION_LENGTH, true);
        this.clientInfo.Version = val;
      }
    }

    /// <summary>
    /// What type of client is this (e.g. application, library etc.)
    /// </summary>
    public ClientType ClientType
    {
      get
      {
        return this.clientInfo.Type;
      }
    }

    internal ClientInfo Info
    {
      get
      {
        return this.clientInfo;
      }
    }

    internal string ApplicationType
    {
      // A fixed type string, independent of the ClientType value.
      get { return "app"; }
    }
  }
}
