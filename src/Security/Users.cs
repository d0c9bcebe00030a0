using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Security
{
    public static class Users
    {
        /// <summary>
        /// True when the user exists and the password's salted hash matches the stored one.
        /// </summary>
        public static bool ValidateUser(string username, string password)
        {
            User user = Valbeto.Evolution.Users.GetUser(username);
            return user != null && password != null && user.PasswordHash == HashPassword(user.PasswordSalt, password);
        }

        /// <summary>
        /// Base64 of SHA-256 over the salt followed by the password (UTF-8).
        /// </summary>
        public static string HashPassword(string salt, string password)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
        }
    }

    public class Administration
    {
        static readonly Administration instance = new Administration();

        public static Administration Instance { get { return instance; } }

        /// <summary>
        /// Issues the forms authentication cookie for the user.
        /// </summary>
        public void PerformSuccessfulLogin(string username, bool persistent)
        {
            FormsAuthentication.SetAuthCookie(username, persistent);
        }
    }
}
