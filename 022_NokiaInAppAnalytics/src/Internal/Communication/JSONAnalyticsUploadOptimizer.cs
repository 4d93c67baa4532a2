namespace Nokia.InAppAnalytics.Internal.Communication
{
    using System.Collections.Generic;
    using BusinessLogic.Rules;
    using Data.Client;
    using Internal.Storage;

    /// <summary>
    /// Groups cached upload files into merged upload objects. Each returned object lists in
    /// SourceFiles every file whose data it carries.
    /// </summary>
    internal static class JSONAnalyticsUploadOptimizer
    {
        /// <summary>
        /// Since we want to coalesce outbound json uploads by aggregating them, we want to start by building a list of the files to upload. We will check if files are > 0 bytes, check counter files, and if
        /// there are any valid events to commit.
        /// </summary>
        /// <param name="jsonDataFiles"></param>
        /// <param name="counters"></param>
        /// <returns></returns>
        public static List<JSONAnalytics> PrepareJsonObjects(IEnumerable<string> jsonDataFiles, ClientDataCounters counters)
        {
            var objectsToUpload = new List<JSONAnalytics>();
            bool countersAdded = false;

            foreach (string jsonDataFile in jsonDataFiles)
            {
                if (AnalyticsDataCacheStore.FileExists(jsonDataFile))
                {
                    var json = AnalyticsDataCacheStore.LoadCacheFile(jsonDataFile);

                    JSONAnalytics compatibleJsonObject = null;

                    // Files that fail to load, or hold neither events nor counters, are skipped
                    // and never appear in any SourceFiles list.
                    if (json != null && (json.Envelope.Events.Count >= 1 || json.Envelope.Counters.Count >= 1))
                    {
                        foreach (JSONAnalytics objectWaitingToUpload in objectsToUpload)
                        {
                            // The first waiting object that compares equal takes this file, so the
                            // order of jsonDataFiles decides which object a file merges into.
                            if (objectWaitingToUpload.CompareTo(json) == 0)
                            {
                                compatibleJsonObject = objectWaitingToUpload;
                                break;
                            }
                        }

                        /*
                         * no existing compatible object in the upload collection
                         */
                        if (compatibleJsonObject == null)
                        {
                            // The loaded object itself becomes the upload object for its group.
                            // Counters are replaced only here: the first file of the first group
                            // gets the current counters, and only when they are due.
                            compatibleJsonObject = json;

                            lock (counters.ControllerLock)
                            {
                                if (!countersAdded && counters.IsAppropriateToSend)
                                {
                                    compatibleJsonObject.Envelope.Counters = new List<JSONAnalyticsCounter>(counters.ToList());
                                    countersAdded = true;
                                }
                            }

                            objectsToUpload.Add(compatibleJsonObject);
                        }

                        /*
                         * existing compatible object in the upload collection, coalesce events
                         */
                        compatibleJsonObject.SourceFiles.Add(jsonDataFile);

                        // Events are sorted before coalescing, so deactivations are coalesced in
                        // order.
                        json.Envelope.Events.Sort();

                        AppDeactivationRules.CoalesceAppDeactivationsIntoEndOfSessionEvent(json, compatibleJsonObject);

                        // For the first file of a group, compatibleJsonObject is json itself, and
                        // appending would duplicate its events.
                        if (json.Envelope.Events != null &&
                            json.Envelope.Events.Count >= 1 &&
                            compatibleJsonObject != json)
                        {
                            compatibleJsonObject.Envelope.Events.AddRange(json.Envelope.Events);
                        }
                    }
                }
            }

            return objectsToUpload;
        }
    }
}
