using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Email
{
    /// <summary>
    /// A mailbox that the mail gateway reads; TypeValue is a MailAccountType number.
    /// </summary>
    public class MailAccount
    {
        public int AccountID { get; set; }
        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool Enabled { get; set; }
        public bool UseApopAuthentication { get; set; }
        public int TypeValue { get; set; }
    }

    public class MailAccountCollection : List<MailAccount>
    {
        /// <summary>
        /// The account with the id, or null when there is none.
        /// </summary>
        public MailAccount GetByID(int accountID)
        {
            return this.FirstOrDefault(a => a.AccountID == accountID);
        }
    }

    /// <summary>
    /// The mail accounts, stored in ~/App_Data/MailAccounts.xml.
    /// </summary>
    public static class Mail
    {
        const string StoreName = "MailAccounts";

        public static MailAccountCollection GetMailAccounts()
        {
            return DataStore.Load<MailAccountCollection>(StoreName);
        }

        /// <summary>
        /// Adds the account, giving it the next id, or replaces the stored one with its id.
        /// </summary>
        public static void SaveMailAccount(MailAccount account)
        {
            MailAccountCollection accounts = GetMailAccounts();
            if (account.AccountID <= 0)
                account.AccountID = accounts.Count == 0 ? 1 : accounts.Max(a => a.AccountID) + 1;
            int index = accounts.FindIndex(a => a.AccountID == account.AccountID);
            if (index < 0)
                accounts.Add(account);
            else
                accounts[index] = account;
            DataStore.Save(StoreName, accounts);
        }
    }
}
