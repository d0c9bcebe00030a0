namespace Valbeto.Evolution.Wikis.Internal.Page
{
    /// <summary>
    /// A wiki page; 0 is the root parent. Permissions are stored with the page (none when absent).
    /// </summary>
    public class Page
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int ParentPageId { get; set; }
        public PagePermissions Permissions { get; set; }
    }

    /// <summary>
    /// A comment on a wiki page, as the page comments store keeps it.
    /// </summary>
    public class PageComment
    {
        public int PageId { get; set; }
        public string Username { get; set; }
        public System.DateTime DateCreated { get; set; }
        public string Body { get; set; }
    }

    public class PagePermissions
    {
        public bool CanEdit { get; set; }
    }
}
