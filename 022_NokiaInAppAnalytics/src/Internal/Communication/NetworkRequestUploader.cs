/*
 * Uploads one analytics container as a single deflated HTTP POST and reports the outcome to the
 * coordinator that created it. The constructor builds the request from the coordinator's upload
 * URL. Begin asks for the request stream. HandleDataStreamReady serializes, URL-encodes,
 * compresses and writes the body, then asks for the response. HandleResponseReady wraps the
 * completed response in a NetworkResult. Each failing step hands its result to
 * HandleChildComplete, and so does the response callback, so the coordinator learns the outcome
 * whether the upload fails early or finishes.
 */
using System;
using System.IO;
using System.Net; // HttpWebRequest, WebRequest, HttpUtility
using System.Text; // Encoding.UTF8

using Nokia.InAppAnalytics.Internal.Common;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Requests; // WebAnalyticsUpload;

namespace Nokia.InAppAnalytics.Internal.Communication
{
  class NetworkRequestUploader
  {
    private readonly JSONAnalytics jsonObject;
    private readonly WebAnalyticsUpload webRequest;
    private readonly NetworkRequestUploadCoordinator parent;

    public NetworkRequestUploader(NetworkRequestUploadCoordinator parent, JSONAnalytics jsonObject)
    {
      LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, {1}", this.GetHashCode(), jsonObject);
      this.parent = parent;
      this.jsonObject = jsonObject;

      Uri uploadUrl = parent.UploadUrl;
      HttpWebRequest rawWebRequest = WebRequest.Create(uploadUrl) as HttpWebRequest;
      rawWebRequest.Method = "POST";
      rawWebRequest.ContentType = "application/x-www-form-urlencoded";
      // This header announces the deflated body that HandleDataStreamReady writes.
      rawWebRequest.Headers["Content-Encoding"] = "Deflate";
      this.webRequest = new WebAnalyticsUpload(rawWebRequest, this.jsonObject);
      LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, {1}", this.GetHashCode(), jsonObject);
    }

    public void Begin()
    {
      LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, {1}", this.GetHashCode(), jsonObject);

      Uri uploadUrl = parent.UploadUrl;

      try
      {
        // If this call throws synchronously, the failure is reported to the parent at once,
        // because no callback will run to report it.
        this.webRequest.BeginGetRequestStream(this.HandleDataStreamReady, this);
      }
      catch (Exception ex)
      {
        LoggingManager.Exception(ex);
        NetworkResult result = new NetworkResult(this.webRequest, ex);
        parent.HandleChildComplete(this, result);
      }

      LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, {1}", this.GetHashCode(), jsonObject);
    }

    /// <summary>
    /// This is read from the container at call time and is true only when it holds at least one
    /// counter.
    /// </summary>
    public bool UploadContainedCounters
    {
      get
      {
        return this.jsonObject.Envelope.Counters.Count > 0;
      }

    }

    private void HandleDataStreamReady(IAsyncResult asynchronousResult)
    {
      LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}", this.GetHashCode());

      // gotError starts true and is cleared only after the response request has started. Any other
      // exit, including the null-bytes branch that has no exception, therefore reports a failed
      // result.
      bool gotError = true;
      Exception exception = null;
      const bool compressData = true;
      const string postPrefix = "e=";
      string jsonString;
      string loggedData = string.Empty;
      string compressionStats = string.Empty;
      string usesCompression = "NO";

      try
      {
        jsonString = JSONAnalytics.JSONAnalyticsToString(this.jsonObject);

        // The body takes form style: the prefix e= followed by the URL-encoded JSON, converted to
        // UTF-8 before compression.
        byte[] jsonUTF8StringBytes = Encoding.UTF8.GetBytes(postPrefix + HttpUtility.UrlEncode(jsonString));
        if (null != jsonUTF8StringBytes)
        {
          byte[] postData = jsonUTF8StringBytes;

          if (compressData)
          {
            // The whole encoded form body is compressed, which matches the Content-Encoding header
            // set in the constructor.
            postData = Common.Common.Deflate(jsonUTF8StringBytes);
            if (null == postData)
            {
              // Reported below as a failed upload, so the parent still gets a completion.
              throw new IOException("Unable to compress the upload");
            }

            usesCompression = "YES";

            compressionStats = "\n data uncompressed length: " + jsonUTF8StringBytes.Length.ToString()
              + "\n data compressed length: " + postData.Length.ToString();
          }

          this.webRequest.SetRequestBody(asynchronousResult, postData);
          LoggingManager.Info(LogCategory.WebRequests
            , "URI: {0}, this: 0x{1:x8}, reqID: 0x{2:x8}, usesComp: {3}, data ({4}): ...\n\n\n\n{5}\n\n\n\n"
            , this.parent.UploadUrl
            , this.GetHashCode()
            , this.webRequest.GetHashCode()
            , usesCompression, jsonString.Length, loggedData);

          LoggingManager.Info(LogCategory.WebOperations, "compression stats: {0}", compressionStats);

          // From here on, the response callback rather than this method reports to the parent.
          this.webRequest.BeginGetResponse(new AsyncCallback(this.HandleResponseReady));

          gotError = false;
        }
        else
        {
          LoggingManager.Info(LogCategory.WebOperations, "Unable to get encoded data");
        }
      }
      catch (Exception ex)
      {
        LoggingManager.Exception(ex);
        exception = ex;
      }

      if (gotError)
      {
        // exception is null when the failure came from null encoded bytes rather than a throw.
        NetworkResult result = new NetworkResult(this.webRequest, exception);
        parent.HandleChildComplete(this, result);
      }

      LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}", this.GetHashCode());
    }

    private void HandleResponseReady(IAsyncResult asyncRequest)
    {
      LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}", this.GetHashCode());
      // The result is built from the completed asynchronous call and handed to the parent as this
      // uploader's completion.
      NetworkResult result = new NetworkResult(this.webRequest, asyncRequest);
      parent.HandleChildComplete(this, result);
      LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}", this.GetHashCode());
    }
  }
}
