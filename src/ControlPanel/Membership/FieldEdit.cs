/*
 * A control panel page for creating or editing one user profile field: its name, internal name,
 * type and searchability, and for multiple-choice types, its choices. On the first load it fills
 * the form from the field named in the query string, or from a blank new field. On save it checks
 * validity, copies the form onto the field and saves it through the profile service. It then
 * remembers the field's id, which later postbacks use to look the field up.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Evolution.Controls;
using ResourceLinkButton = Valbeto.Evolution.ControlPanel.Controls.ResourceLinkButton;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class FieldEdit : BaseMembershipPage
    {
        #region aspx controls
        protected FieldChoices FieldChoices1;
        protected ResourceLinkButton SaveButton;
        protected TextBox Name;
        protected TextBox InternalName;
        protected YesNoRadioButtonList IsSearchable;
        protected DropDownList FieldType;
        protected HtmlGenericControl FieldChoicesContainer;
        protected String JS_MultipleChoiceFieldTypes;
        protected CustomValidator internalNameValidator;
        protected StatusMessage status;
        protected ContentFragmentTokenStringControl fieldName;
        protected CustomValidator fieldNameValidator;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            SaveButton.Click += new EventHandler(SaveButton_Click);
            // Bind runs whenever the page is data-bound.
            DataBinding += delegate { Bind(); };

            BreadCrumbs = new string[][]
                              {
                                  new string[]
                                      {
                                          ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome
                                      },
                                  new string[]
                                      {
                                          ResourceManager.GetString("userControlPanelHome_Users"),
                                          SiteUrls.Instance().ControlPanelMembership
                                      },
                                  new string[]
                                      {
                                          ResourceManager.GetString("userControlPanelHome_Fields"),
                                          BreadCrumbs.RemoveLast()
                                      }
                              };

            // Produces a script array literal of the three multiple-choice type numbers, of the
            // form "[a, b, c]".
            this.JS_MultipleChoiceFieldTypes = "[" + (int)UserProfileFieldType.Dropdown + ", " + (int)UserProfileFieldType.Radio + ", " + (int)UserProfileFieldType.Checkbox + "]";

            if (!IsPostBack)
            {
                UserProfileField field = GetUserProfileField();
                Name.Text = field.Name;
                InternalName.Text = field.InternalName;
                // The original internal name is kept across postbacks; view state is not tracked
                // yet in OnInit, so the item is marked to be saved.
                ViewState["originalInternalName"] = field.InternalName;
                ViewState.SetItemDirty("originalInternalName", true);
                // The index is -1 when the stored type is not listed.
                FieldType.SelectedIndex = FieldType.Items.IndexOf(FieldType.Items.FindByValue(((int)field.FieldType).ToString()));
                IsSearchable.Value = field.IsSearchable;

                // Only multiple-choice fields seed the choices control.
                if (field.IsMultipleChoice)
                    FieldChoices1.DataSource = field;
            }
        }

        protected void Bind()
        {
            fieldName.ContentFragment = GetUserProfileField();
        }

        /// <summary>
        /// The field named by the query string (or saved on this page), else a new field.
        /// </summary>
        private UserProfileField GetUserProfileField()
        {
            // An id saved by a previous save takes precedence over the query string.
            Guid id = (ViewState["fieldID"] as Guid?) ?? QueryStringGuidDecode("id", Guid.Empty);
            // Guid.Empty never matches, so an unknown or missing id yields a fresh, unsaved field.
            return UserProfileService.GetUserFields().FirstOrDefault(f => f.ID == id && id != Guid.Empty) ?? new UserProfileField();
        }

        protected void ValidateName(object source, ServerValidateEventArgs args)
        {
            // A name made only of spaces fails.
            args.IsValid = args.Value.Trim().Length > 0;
        }

        /// <summary>
        /// The internal name may not be another field's, unless it is unchanged.
        /// </summary>
        protected void ValidateInternalName(object source, ServerValidateEventArgs args)
        {
            // The comparison is exact. Keeping "color" on the color field passes, while "size", if
            // another field uses it, fails.
            args.IsValid = args.Value == GetUserProfileField().InternalName || !UserProfileService.GetUserFields().Any(f => f.InternalName == args.Value);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Validators have run by the time of the click, so an invalid form saves nothing.
            if (!Page.IsValid)
                return;

            UserProfileField field = GetUserProfileField();
            field.Name = Name.Text;
            field.InternalName = InternalName.Text;
            field.IsSearchable = IsSearchable.Value ?? false;
            // The selected value is the type's number, so parsing it gives back the enum value.
            field.FieldType = (UserProfileFieldType)int.Parse(FieldType.SelectedValue);

            // The type is checked after it has been taken from the form, so switching to a list
            // type saves through the choices control.
            if (field.IsMultipleChoice)
                FieldChoices1.SaveData(field);
            else
                UserProfileService.UpdateUserProfileField(field, new IFragmentParameters[0]);

            // Later postbacks look the field up by this id instead of by the query string.
            ViewState["fieldID"] = field.ID;
            BindStatusMessage(status, "success_saveUserProfileField", StatusMessageType.Success);
        }
    }
}
