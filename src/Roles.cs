using Valbeto.Evolution.Components;

namespace Valbeto.Evolution
{
    public static class Roles
    {
        static RoleAvatarCollection avatarRoles;

        /// <summary>
        /// The role avatars of the store, read once.
        /// </summary>
        public static RoleAvatarCollection GetCachedAvatarRoles()
        {
            return avatarRoles ?? (avatarRoles = DataStore.Load<RoleAvatarCollection>("RoleAvatars"));
        }
    }
}
