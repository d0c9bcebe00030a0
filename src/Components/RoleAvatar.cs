using System.Collections.Generic;

namespace Valbeto.Evolution.Components
{
    public enum AvatarSizeOptions
    {
        Default,
        Large,
        Small,
        Mini
    }

    /// <summary>
    /// A role of the site's members.
    /// </summary>
    public class Role
    {
        public string Name { get; set; }
        public string WebSite { get; set; }
        public bool IgnoreAvatar { get; set; }
    }

    /// <summary>
    /// A role's avatar: the URL of its uploaded image, without the extension.
    /// </summary>
    public class RoleAvatar
    {
        public string AvatarUploadedUrl { get; set; }
        public Role Role { get; set; }
    }

    public class RoleAvatarCollection : List<RoleAvatar>
    {
    }
}
