// Stand-in for CommunityServer.Ldap, a directory of groups on an LDAP server: the groups are
// read from ~/App_Data/LdapGroups.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Components;

namespace CommunityServer.Ldap
{
    public class LdapGroupEntity
    {
        public string Key { get; set; }
        public string Name { get; set; }
    }

    public static class LdapDirectory
    {
        /// <summary>
        /// The groups whose name or key contains the text (ignoring case), at most maximumCount
        /// of them (all when it is 0 or less).
        /// </summary>
        public static List<LdapGroupEntity> SearchGroups(string text, int maximumCount)
        {
            var found = DataStore.Load<List<LdapGroupEntity>>("LdapGroups").Where(g => Contains(g.Name, text) || Contains(g.Key, text));
            return (maximumCount > 0 ? found.Take(maximumCount) : found).ToList();
        }

        static bool Contains(string value, string text)
        {
            return value != null && value.IndexOf(text ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
