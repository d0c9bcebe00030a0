using Valbeto.Evolution.Rest.Entities;

namespace Valbeto.Evolution.Extensibility.Api.Version1
{
    public class UsersGetOptions
    {
        public string Email { get; set; }
        public int PageSize { get; set; } = 20;
    }

    public class MailingListsGetOptions
    {
        public string Name { get; set; }
        public int PageSize { get; set; } = 20;
    }

    public class MailingList
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class InfoResultShowRequest
    {
        /// <summary>
        /// The application type the info is scoped to, or null for the site.
        /// </summary>
        public string ApplicationType { get; set; }
    }

    public class InfoResultShowResponse
    {
        public RestSiteSettings Info { get; set; }
    }
}
