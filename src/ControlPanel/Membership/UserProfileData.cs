/*
 * A control panel page for arranging which profile fields belong to a field group, using two
 * sortable lists: fields outside the group and fields in it. On load it picks the group from the
 * query string, or else the first stored group, and decides whether it runs as a modal. DataBind
 * fills both lists and, outside a modal, adds a group picker and the sort script. Saving reads the
 * posted ids, removes fields that are no longer listed, adds the listed ones and updates the
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls.Base;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Glow;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public class UserProfileData : BaseMembershipPage
    {
	    #region properties
        private IUserProfileService _userProfileService;

        protected IUserProfileService UserProfileService
        {
            get
            {
                // Resolved on first use and kept. The setter lets other code supply a service
                // instead.
                if (_userProfileService == null)
                    _userProfileService = Valbeto.Evolution.Context.Current.Resolve<IUserProfileService>();

                return _userProfileService;
            }
            set { _userProfileService = value; }
        }
	    #endregion

	    #region aspx controls
        protected IContentFragmentTokenService TokenService;
        protected Valbeto.Evolution.ControlPanel.Controls.Base.StatusMessage message;
        protected System.Web.UI.WebControls.Button saveButton;
        protected Valbeto.Glow.OrderedList availableFields;
        protected Valbeto.Glow.OrderedList currentFields;
        protected Valbeto.Evolution.Controls.ContentFragmentTokenStringControl groupName;
        protected Boolean isModal;
        protected UserProfileFieldGroup fieldGroup;
	    #endregion

        protected override void OnInit(EventArgs e)
        {
            saveButton.Click += new EventHandler(SaveButton_Click);
            TokenService = Valbeto.Evolution.Context.Current.Resolve<IContentFragmentTokenService>();

            BreadCrumbs = new string[][]
                              {
                                  new string[]
                                      {
                                          ResourceManager.GetString("global_home"),
                                          SiteUrls.Instance().ControlPanelHome
                                      },
                                  new string[]
                                      {
                                          ResourceManager.GetString("userControlPanelHome_Users"),
                                          SiteUrls.Instance().ControlPanelMembership
                                      },
                                  new string[]
                                      {
                                          ResourceManager.GetString("userControlPanelHome_Profiles"),
                                          BreadCrumbs.RemoveLast()
                                      }
                              };
        }

        protected override void OnLoad(EventArgs e)
        {
            // The sort script selects the lists by these classes.
            availableFields.Attributes["class"] = "available-fields sort-list";
            currentFields.Attributes["class"] = "current-fields sort-list";

            // Treated as modal when the query string says so.
            this.isModal = QueryStringBoolDecode(CommonKeys.IsModal, false);
            // A head renderer is inserted at the front only for a modal opened with a non-empty
            // field group id.
            if (this.isModal && QueryStringGuidDecode(CommonKeys.FieldGroupID, Guid.Empty) != Guid.Empty)
            {
                Valbeto.Evolution.Controls.RenderHead headOutput = new Valbeto.Evolution.Controls.RenderHead();
                this.Controls.AddAt(0, headOutput);
            }
            // The save button is hidden in a modal.
            saveButton.Visible = !this.isModal;

            // Defaults to the empty Guid's text, which leads to no lookup. A malformed key makes
            // the Guid constructor throw.
            string groupKey = QueryStringDecode(CommonKeys.FieldGroupKey, Guid.Empty.ToString());
            if (groupKey != null && groupKey.Length > 0)
            {
                Guid id = new Guid(groupKey);

                if (id != Guid.Empty)
                    fieldGroup = UserProfileService.GetUserFieldGroup(id);
            }

            // Falls back to the first stored group.
            if (fieldGroup == null)
                fieldGroup = UserProfileService.GetUserFieldGroups().FirstOrDefault();

            // The base load runs after the group has been chosen.
            base.OnLoad(e);
        }

        public override void DataBind()
        {
            // Needs a group: with none stored, fieldGroup is null and this throws. Each field
            // shows its evaluated token text when it is a token, else its name, and carries its id
            // as a string.
            availableFields.SelectableContent = new SelectableBoxCollection<IUserProfileField>(from f in UserProfileService.GetUserFields() where !(from g in fieldGroup.Fields select g.ID).Contains(f.ID) select f, (f) => f is IContentFragmentToken ? ProcessTokens(((IContentFragmentToken)f).Evaluate(null)) : f.Name, (f) => new string[] { f.ID.ToString() });
            currentFields.SelectableContent = new SelectableBoxCollection<IUserProfileField>(from f in fieldGroup.Fields select f, (f) => f is IContentFragmentToken ? ProcessTokens(((IContentFragmentToken)f).Evaluate(null)) : f.Name, (f) => new string[] { f.ID.ToString() });

            if (isModal)
            {
                // In a modal only the group's name is shown, with no picker.
                groupName.ContentFragment = fieldGroup;
            }
            else
            {
                groupName.Visible = false;

                SelectableBoxDropDown groupList = new SelectableBoxDropDown("FieldGroups");
                // The picker lists the current group first, then the others.
                groupList.SelectableContent = new SelectableGroupCollection<UserProfileFieldGroup>(from g in GetFieldGroups() select g, (f) => f is IContentFragmentToken ? ProcessTokens(((IContentFragmentToken)f).Evaluate(null)) : f.Name, (f) => new string[] { f.ID.ToString() });
                Controls.Add(groupList);

                // The sorting and group-change script is registered with the list view.
                ScriptManager.RegisterStartupScript(this, typeof(string), "initializeProfile", "$(function() { var editable = $('.available-fields,.current-fields').sortable({ selector2: '.popup-window-inner', axis: 'y', placeholder: 'field-drag-placeholder', force: 1, handle: '.field-drag-handle', items:'li:not(:has(.field-locked))'}); $('.group-list').bind('change', function(e) { SiteUrl('" + SiteUrls.Instance().SettingsUserProfileGroups(null) + "', { md: $(this).val() }); }); });", true);
            }
        }

        #region Methods

        protected void SaveButton_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                string groupKey = QueryStringDecode(CommonKeys.FieldGroupKey, Guid.Empty.ToString());
                if (groupKey != null && groupKey.Length > 0)
                {
                    // Reads the form field named ctl00$body$ plus the list's ID. Its value is a
                    // JSON array of Guids in list order.
                    var selectedIDs = Serialization.SimpleJsonConvert.DeserializeObject<Guid[]>(Request.Form["ctl00$body$" + currentFields.ID]);

                    // Reloaded by id, so the changes are made to the stored group and not to the
                    // one read at load.
                    fieldGroup = UserProfileService.GetUserFieldGroup(fieldGroup.ID);
                    // ToArray collects the ids first, so removing fields does not change the
                    // sequence being read.
                    foreach (var fieldID in (from f in fieldGroup.Fields where !selectedIDs.Contains(f.ID) select f.ID).ToArray())
                        fieldGroup.RemoveField(fieldID);

                    // Every posted id is added, in posted order.
                    foreach (var fieldID in selectedIDs)
                        fieldGroup.AddField(fieldID);

                    UserProfileService.UpdateUserProfileFieldGroup(fieldGroup);

                    message.MessageType = Valbeto.Evolution.ControlPanel.Controls.StatusMessageType.Success;
                    BindStatusMessage(message, "success_saveUserProfileField");
                    // Rebinds so both lists show the saved state.
                    DataBind();
                }
            }
            else
            {
                BindStatusMessage(message, "error_saveUserProfileField", Valbeto.Evolution.ControlPanel.Controls.StatusMessageType.Error);
            }
        }

        protected IEnumerable<UserProfileFieldGroup> GetFieldGroups()
        {
            // A lazy sequence: the current group comes first, then every other group. Enumerating
            // it again queries the service again.
            yield return fieldGroup;

            foreach (var group in from g in UserProfileService.GetUserFieldGroups() where g.ID != fieldGroup.ID select g)
                yield return group;
        }

        protected string ProcessTokens(string value)
        {
            TokenService.TryEvaluate(value, out value);
            return value;
        }
        #endregion Methods
    }
}
