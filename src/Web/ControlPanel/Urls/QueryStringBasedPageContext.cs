/*
 * Page context that resolves the current item from the request's "connect-content" entry and never
 * supplies shareable content.
 */
using Valbeto.Evolution.Controls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Urls.Routing;
using System.Web;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Extensibility.Api.Version1;

namespace Valbeto.Evolution.Web.ControlPanel.Urls
{
    public class QueryStringBasedPageContext : IQueryStringBasedPageContext
	{


        public T GetCurrent<T>() where T : class
        {
            T currentItem = null;
            // Returns null when the entry is missing or is not a T.
            if (currentItem == null && HttpContext.Current.Items["connect-content"] is T) currentItem = (T)HttpContext.Current.Items["connect-content"];

            return currentItem;
        }




        public ShareableContent CurrentShareableContent
        {
			// Always null.
			get { return null; }
        }
    }
}
