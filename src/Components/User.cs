using System;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// A member of the site.
    /// </summary>
    [Serializable]
    public class User
    {
        public string Username { get; set; }
    }
}
