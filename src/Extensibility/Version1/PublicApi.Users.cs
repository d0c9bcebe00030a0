using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Extensibility.Api.Version1;

namespace Valbeto.Evolution.Extensibility.Version1
{
    public static partial class PublicApi
    {
        public static IUsers Users { get; } = new UsersApi();
    }

    public interface IUsers
    {
        UserListResult Get(UsersGetOptions options);

        /// <summary>
        /// The user signed in with the forms cookie, or null.
        /// </summary>
        User AccessingUser { get; }
    }

    public class UserListResult
    {
        public List<User> Users { get; set; }
        public int TotalCount { get; set; }
    }

    public class UsersApi : IUsers
    {
        /// <summary>
        /// The users whose email matches, ignoring case (all users when no email is given);
        /// TotalCount counts every match, Users holds the first page.
        /// </summary>
        public UserListResult Get(UsersGetOptions options)
        {
            var matches = Valbeto.Evolution.Users.GetUsers().Where(u => options.Email == null || string.Equals(u.Email, options.Email, StringComparison.OrdinalIgnoreCase)).ToList();
            return new UserListResult { Users = matches.Take(options.PageSize).ToList(), TotalCount = matches.Count };
        }

        public User AccessingUser
        {
            get
            {
                var context = HttpContext.Current;
                if (context == null || context.User == null || !context.User.Identity.IsAuthenticated)
                    return null;
                return Valbeto.Evolution.Users.GetUser(context.User.Identity.Name);
            }
        }
    }
}
