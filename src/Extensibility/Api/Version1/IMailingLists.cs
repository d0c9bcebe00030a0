using System;
using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Extensibility.Api.Version1
{
    public interface IMailingLists
    {
        IEnumerable<MailingList> Get(MailingListsGetOptions options);
    }

    /// <summary>
    /// The mailing lists store (~/App_Data/MailingLists.xml, a seed file).
    /// </summary>
    public class MailingListsApi : IMailingLists
    {
        /// <summary>
        /// The lists whose name matches, ignoring case (all lists when no name is given), first page.
        /// </summary>
        public IEnumerable<MailingList> Get(MailingListsGetOptions options)
        {
            return DataStore.Load<List<MailingList>>("MailingLists")
                .Where(l => options.Name == null || string.Equals(l.Name, options.Name, StringComparison.OrdinalIgnoreCase))
                .Take(options.PageSize).ToList();
        }
    }
}
