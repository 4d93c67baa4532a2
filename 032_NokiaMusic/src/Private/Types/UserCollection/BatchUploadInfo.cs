/*
 * Upload batching limits read from JSON: maximum batch size, submission delay and type. Because
 * the constructor is internal, instances come only from FromJToken or other code in this assembly.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.UserCollection
{
    public sealed class BatchUploadInfo
    {
        internal BatchUploadInfo()
        {
        }

        public int MaxBatchSize { get; set; }

        public int SubmissionDelay { get; set; }

        public string Type { get; set; }

        internal static BatchUploadInfo FromJToken(JToken item)
        {
            return ParseUserCollectionBatchInfo(item);
        }

        private static BatchUploadInfo ParseUserCollectionBatchInfo(JToken rootToken)
        {
            // A null token is rejected with an ArgumentException naming "rootToken" rather than
            // turned into a default instance.
            if (rootToken == null)
            {
                throw new ArgumentException("Json cannot be null", "rootToken");
            }

            return new BatchUploadInfo
                                 {
                                     Type = rootToken.Value<string>("type"),
                                     MaxBatchSize = rootToken.Value<int>("maxbatchsize"),
                                     SubmissionDelay = rootToken.Value<int>("submissiondelay")
                                 };
        }
    }
}
