using System;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Email;
using Valbeto.MailGateway.Common.Components;

namespace Valbeto.Evolution.ControlPanel.Settings
{
    public partial class MGAccountsForm
    {
        /// <summary>
        /// Takes the account's id from the query string ("AccountID", 0 for a new account) and the
        /// current settings before OnInit reads them.
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            int.TryParse(Request.QueryString["AccountID"], out AccountID);
            settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            base.OnPreInit(e);
        }

        /// <summary>
        /// Lists the account types, their numbers as values; joined in the markup so the list is
        /// filled before OnInit selects the account's type.
        /// </summary>
        protected void AccountTypeList_Init(object sender, EventArgs e)
        {
            foreach (MailAccountType type in Enum.GetValues(typeof(MailAccountType)))
                AccountTypeList.Items.Add(new ListItem(type.ToString(), ((int)type).ToString()));
        }

        /// <summary>
        /// Stores the account (a new one when AccountID names none); a blank password keeps the
        /// stored one. Then returns to the mail settings.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
                return;

            MailAccount mailAccount = GetMailAccount() ?? new MailAccount();
            mailAccount.Server = AccountUrl.Text.Trim();
            mailAccount.UserName = AccountUserName.Text.Trim();
            if (AccountPassword.Text.Length > 0)
                mailAccount.Password = AccountPassword.Text;
            mailAccount.Enabled = AccountEnabled.Checked;
            mailAccount.UseApopAuthentication = UseApopAuthentication.Checked;
            mailAccount.TypeValue = int.Parse(AccountTypeList.SelectedValue);

            try
            {
                Mail.SaveMailAccount(mailAccount);
            }
            catch (Exception exception)
            {
                BindStatusMessage(Status, exception);
                return;
            }
            Response.Redirect(SiteUrls.Instance().SettingsMailGroup(settings));
        }
    }
}
