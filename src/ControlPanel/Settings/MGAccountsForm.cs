/*
 * A control panel page for one mail account. On the first request it loads the account by
 * AccountID and fills in the server, user name, enabled flag, authentication option and type. It
 * also switches the save button to its update text and hides the required-field validators. Any
 * failure to load the account sends the browser back to the mail settings page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Evolution.Email;

namespace Valbeto.Evolution.ControlPanel.Settings
{
    public partial class MGAccountsForm : BaseSettingsPage
    {
	    #region aspx controls
        protected TextBox AccountUrl;
        protected TextBox AccountUserName;
        protected TextBox AccountPassword;
        protected DropDownList AccountTypeList;
        protected FormLabel tt;
        protected RequiredFieldValidator AccountUrlValidator;
        protected CheckBox AccountEnabled;
        protected RequiredFieldValidator AccountUserNameValidator;
        protected ResourceLinkButton SaveButton;
        protected SiteSettings settings;
        protected CheckBox UseApopAuthentication;
        protected StatusMessage Status;
        protected int AccountID;
	    #endregion

        override protected void OnInit(EventArgs e)
        {
            base.OnInit(e);
            SaveButton.Click += new EventHandler(this.SaveButton_Click);

            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("ControlPanel_Settings_Mail"), SiteUrls.Instance().ControlPanelMail},
                                  new string[] {ResourceManager.GetString("mailBoxForm_mobile_title"), BreadCrumbs.RemoveLast()}
                              };

            if (!IsPostBack)
            {
                MailAccount mailAccount = GetMailAccount();
                if (mailAccount != null)
                {
                    AccountUrl.Text = mailAccount.Server;
                    AccountUserName.Text = mailAccount.UserName;
                    // The validators for these two boxes are hidden when an existing account is
                    // shown.
                    AccountUrlValidator.Visible = false;
                    AccountUserNameValidator.Visible = false;
                    SaveButton.ResourceName = "ControlPanel_Update";
                    AccountEnabled.Checked = mailAccount.Enabled;
                    UseApopAuthentication.Checked = mailAccount.UseApopAuthentication;

                    try
                    {
                        // The type is matched by its value as text; a missing item gives -1. Any
                        // error here is ignored, so the rest of the form still loads.
                        AccountTypeList.SelectedIndex = this.AccountTypeList.Items.IndexOf(this.AccountTypeList.Items.FindByValue(mailAccount.TypeValue.ToString()));
                    }
                    catch (Exception) { }
                }
            }
        }

        protected MailAccount GetMailAccount()
        {
            try
            {
                // Any exception while reading the account redirects. Response.Redirect ends the
                // response by default, so the null below is returned only when it does not.
                return Email.Mail.GetMailAccounts().GetByID(AccountID);
            }
            catch (Exception)
            {
                Response.Redirect(SiteUrls.Instance().SettingsMailGroup(this.settings));
            }
            return null;
        }
    }
}
