namespace Valbeto.Evolution.Urls.Routing
{
    /// <summary>
    /// Content that can be shared from the current page.
    /// </summary>
    public class ShareableContent
    {
    }

    /// <summary>
    /// The content of the current page, as the request names it.
    /// </summary>
    public interface IQueryStringBasedPageContext
    {
        T GetCurrent<T>() where T : class;
        ShareableContent CurrentShareableContent { get; }
    }
}
