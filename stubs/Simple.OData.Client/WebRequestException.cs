// Stand-in for Simple.OData.Client's WebRequestException: a non-success HTTP answer, Message = the reason phrase.
using System;
using System.Net;

namespace Simple.OData.Client
{
    public class WebRequestException : Exception
    {
        public WebRequestException(string message, HttpStatusCode code, string response, Uri requestUri)
            : base(message)
        {
            Code = code;
            Response = response;
            RequestUri = requestUri;
        }

        public HttpStatusCode Code { get; }
        public string Response { get; }
        public Uri RequestUri { get; }
    }
}
