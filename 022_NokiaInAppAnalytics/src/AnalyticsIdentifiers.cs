using Nokia.InAppAnalytics.Internal.Data.Client;

namespace Nokia.InAppAnalytics
{
  /// <summary>
  /// Identifiers relating to a client's current analytics state.
  /// </summary>
  public class AnalyticsIdentifiers
  {
    private readonly ClientData clientData;

    internal AnalyticsIdentifiers(ClientData client)
    {
      this.clientData = client;
    }

    /// <summary>
    /// Gets the device-persistent random user identifier.
    /// </summary>
    public string RegenerableId
    {
      get
      {
        string val;
        // Read under the client lock, because the envelope can be replaced or changed by other
        // threads.
        lock (this.clientData.Lock)
        {
          val = this.clientData.EventContainer.Json.Envelope.CommonFields.RID;
        }
        return val;
      }
    }

    /// <summary>
    /// The current session identifier
    /// </summary>
    public string SessionIdentifier
    {
      get
      {
        string val;
        // The session can change concurrently, so the read is locked like the identifier above.
        lock (this.clientData.Lock)
        {
          val = this.clientData.Session.Id;
        }
        return val;
      }
    }
  }
}
