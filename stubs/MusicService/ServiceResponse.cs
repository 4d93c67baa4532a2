// Stand-in for the music service: one answer.
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// What a route answers: status, content type and body.
    /// </summary>
    public sealed class ServiceResponse
    {
        public const string JsonType = "application/json; charset=utf-8";

        public HttpStatusCode Status { get; set; }

        public string ContentType { get; set; }

        public byte[] Body { get; set; }

        public string Location { get; set; }

        public static ServiceResponse Json(JToken body, HttpStatusCode status = HttpStatusCode.OK)
        {
            return new ServiceResponse
            {
                Status = status,
                ContentType = JsonType,
                Body = Encoding.UTF8.GetBytes(body.ToString(Formatting.None))
            };
        }

        /// <summary>
        /// An error answer: {"error": code} with the status.
        /// </summary>
        public static ServiceResponse Error(HttpStatusCode status, string code)
        {
            return Json(new JObject { { "error", code } }, status);
        }

        public static ServiceResponse Empty(HttpStatusCode status)
        {
            return new ServiceResponse { Status = status };
        }

        public static ServiceResponse Text(string text, string contentType, HttpStatusCode status = HttpStatusCode.OK)
        {
            return new ServiceResponse { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
        }

        public static ServiceResponse Bytes(byte[] body, string contentType)
        {
            return new ServiceResponse { Status = HttpStatusCode.OK, ContentType = contentType, Body = body };
        }
    }
}
