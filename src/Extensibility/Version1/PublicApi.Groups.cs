using System;
using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Configuration;
using Valbeto.Evolution.Wikis.Internal.Wiki;

namespace Valbeto.Evolution.Extensibility.Version1
{
    public static partial class PublicApi
    {
        public static IGroups Groups { get; } = new GroupsApi();
        public static IWikiPages WikiPages { get; } = new WikiPagesApi();
        public static IGlobalConfiguration GlobalConfiguration { get; } = new GlobalConfigurationApi();
    }

    public class GroupType { }

    public class GroupTypes { }

    /// <summary>
    /// A group of the groups store (~/App_Data/Groups.xml, a seed file); 0 is the root parent.
    /// </summary>
    public class Group
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ParentGroupId { get; set; }
    }

    public interface IGroups
    {
        int? CheckAvailability(string name, int parentGroupId);
    }

    public interface IWikiPages
    {
        int? CheckPageNameAvailability(string pageName, int wikiId, int pageId, int parentPageId);
    }

    public interface IGlobalConfiguration
    {
        int GetInt32Property(string name, string defaultValue);
    }

    public class GroupsApi : IGroups
    {
        /// <summary>
        /// The id of the group with this name, ignoring case, under the parent; null when free.
        /// </summary>
        public int? CheckAvailability(string name, int parentGroupId)
        {
            var group = DataStore.Load<List<Group>>("Groups").FirstOrDefault(g => g.ParentGroupId == parentGroupId && string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
            return group == null ? (int?)null : group.Id;
        }
    }

    public class WikiPagesApi : IWikiPages
    {
        /// <summary>
        /// The id of another page (not pageId) with this title in the wiki under the parent; null when free.
        /// </summary>
        public int? CheckPageNameAvailability(string pageName, int wikiId, int pageId, int parentPageId)
        {
            var page = DataStore.Load<List<Wiki>>("Wikis").Where(w => w.Id == wikiId).SelectMany(w => w.Pages)
                .FirstOrDefault(p => p.Id != pageId && p.ParentPageId == parentPageId && p.Title == pageName);
            return page == null ? (int?)null : page.Id;
        }
    }

    /// <summary>
    /// Reads values of the configuration store; an unset or unreadable value gives the default.
    /// </summary>
    public class GlobalConfigurationApi : IGlobalConfiguration
    {
        public int GetInt32Property(string name, string defaultValue)
        {
            int value;
            return int.TryParse(Settings.TryGetConfigurationValue(name), out value) ? value : int.Parse(defaultValue);
        }
    }
}
