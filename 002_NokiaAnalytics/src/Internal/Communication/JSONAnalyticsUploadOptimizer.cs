using System;
using System.Collections.Generic;

using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Storage;

namespace Nokia.Analytics.Internal.Communication
{
  /// <summary>
  /// This class takes a list of JSON analytics content and attempts to squeeze the list into 
  /// the fewest number of HTTP messages possible by combining similar messages.
  /// </summary>
  internal static class JSONAnalyticsUploadOptimizer
  {
    #region Class Methods
    #region Public Methods

    /// <summary>
    /// Merges cache files with matching envelopes, where CompareTo returns 0, into one message each
    /// and records every source file on it. Files that are missing, unreadable, or have neither
    /// events nor counters are skipped and never added to SourceFiles.
    /// </summary>
    public static List<JSONAnalytics> PrepareJsonObjects(IEnumerable<string> jsonDataFiles, ClientDataCounters counters)
    {
      var groupedData = new List<JSONAnalytics>();
      var countersAdded = false;

      foreach (var fileName in jsonDataFiles)
      {
        if (AnalyticsDataCacheStore.FileExists(fileName))
        {
          var jsonData = AnalyticsDataCacheStore.LoadCacheFile(fileName);
          if (jsonData != null)
          {
            if ((jsonData.Envelope.Events.Count >= 1) || (jsonData.Envelope.Counters.Count >= 1))
            {
              JSONAnalytics targetJsonMessage = null;

              foreach (var candidate in groupedData)
              {
                if (candidate.CompareTo(jsonData) == 0)
                {
                  targetJsonMessage = candidate;
                  break;
                }
              }

              if (targetJsonMessage == null)
              {
                // The first file of each group becomes the message itself, so its loaded object is
                // changed in place.
                targetJsonMessage = jsonData;

                lock (counters.ControllerLock)
                {
                  if (!countersAdded && counters.IsAppropriateToSend)
                  {
                    // Counters are added only to one new group's message while sending is allowed,
                    // replacing any counters loaded from that file.
                    targetJsonMessage.Envelope.Counters = new List<JSONAnalyticsCounter>(counters.ToList());
                    countersAdded = true;
                  }
                }

                groupedData.Add(targetJsonMessage);
              }

              targetJsonMessage.SourceFiles.Add(fileName);

              // The group's first file already holds its own events, so events are added only from
              // later files to avoid duplicates.
              if ((jsonData.Envelope.Events != null) && 
                  (jsonData.Envelope.Events.Count >= 1) && 
                  (targetJsonMessage != jsonData))
              {
                targetJsonMessage.Envelope.Events.AddRange(jsonData.Envelope.Events);
              }
            }
          }
        }
      }
      
      return (groupedData);
    }
    #endregion
    #endregion
  }
}
