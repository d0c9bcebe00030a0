using System;

namespace Valbeto.Evolution.Exceptions
{
    /// <summary>
    /// Something that needs a signed-in user was done without one.
    /// </summary>
    public class NotAuthenticatedException : Exception
    {
        public NotAuthenticatedException() : base("You must sign in to do this.")
        {
        }
    }
}
