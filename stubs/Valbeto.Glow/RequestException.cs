// Stand-in for Valbeto.Glow's RequestException: an error that answers the request with its
// HTTP status.
using System.Net;
using System.Web;

namespace Valbeto.Glow
{
    public class RequestException : HttpException
    {
        public RequestException(string message, HttpStatusCode statusCode) : base((int)statusCode, message)
        {
        }
    }
}
