/*
 * Wraps the current HttpContext, exposes its Server, and passes type resolution on to
 * Valbeto.Evolution.Context.
 */
using System.Web;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// The context of the current request.
    /// </summary>
    public class Context
    {
        readonly HttpContext httpContext;

        Context(HttpContext httpContext)
        {
            this.httpContext = httpContext;
        }

        /// <summary>
        /// Builds a new wrapper on every read, so two reads never give the same object.
        /// </summary>
        public static Context Current { get { return new Context(HttpContext.Current); } }

        public static Context GetContext()
        {
            return Current;
        }

        public HttpServerUtility Server { get { return httpContext.Server; } }

        public T Resolve<T>()
        {
            return Valbeto.Evolution.Context.Current.Resolve<T>();
        }
    }
}
