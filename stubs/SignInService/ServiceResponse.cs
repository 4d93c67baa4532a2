// Stand-in for the sign-in service's request handling: the answer to one request.
namespace SignInService
{
    public sealed class ServiceResponse
    {
        public ServiceResponse(int status, string contentType, string body)
        {
            this.Status = status;
            this.ContentType = contentType;
            this.Body = body ?? string.Empty;
        }

        public int Status { get; }

        public string ContentType { get; }

        public string Body { get; }

        public static ServiceResponse Xml(string body, int status = 200)
        {
            return new ServiceResponse(status, "application/xml; charset=utf-8", body);
        }

        public static ServiceResponse Form(string body, int status = 200)
        {
            return new ServiceResponse(status, "application/x-www-form-urlencoded; charset=utf-8", body);
        }

        public static ServiceResponse Empty(int status = 200)
        {
            return new ServiceResponse(status, "text/plain; charset=utf-8", string.Empty);
        }
    }
}
