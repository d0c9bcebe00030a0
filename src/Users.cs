using System;
using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution
{
    /// <summary>
    /// The users store (~/App_Data/Users.xml, a seed file).
    /// </summary>
    public static class Users
    {
        public static List<User> GetUsers()
        {
            return DataStore.Load<List<User>>("Users");
        }

        /// <summary>
        /// The user with this name, ignoring case, or null.
        /// </summary>
        public static User GetUser(string username)
        {
            return GetUsers().FirstOrDefault(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase));
        }
    }
}
