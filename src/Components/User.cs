using System;
using System.Collections.Generic;

namespace Valbeto.Evolution.Components
{
    public enum PermissionLevel
    {
        Administrator,
        Moderator,
        GroupModerator
    }

    /// <summary>
    /// A member of the site, as the users store keeps it: the password as a salted hash.
    /// </summary>
    [Serializable]
    public class User
    {
        public int UserId { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string PasswordSalt { get; set; }
        public string PasswordHash { get; set; }
        public List<PermissionLevel> Levels { get; set; } = new List<PermissionLevel>();

        public bool HasLevel(PermissionLevel level)
        {
            return Levels.Contains(level);
        }
    }
}
