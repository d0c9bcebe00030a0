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

    public class PagePermissions
    {
        public bool CanEdit { get; set; }
    }
}
