/*
 * A user control for editing the choices of a multiple-choice profile field. The choices are kept
 * as a list in view state and shown in a sortable repeater. The list starts from the data source's
 * stored choices, grows through AddButton, and is reordered by client callbacks that send ids
 * joined by ';'. SaveData reads each row's name and value from the posted form, keeps unchanged
 * choices, and builds parameters for new or edited ones. It then hands them, together with the
 * field, to the profile service.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls.Base;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Evolution.Controls;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class FieldChoices : BaseMembershipControl, System.Web.UI.ICallbackEventHandler
    {
        #region aspx controls
        protected TextBox NewName;
        protected TextBox NewValue;
        protected Button AddButton;
        protected HtmlInputHidden FiledChoicesInputHidden;
        protected WrappedRepeater FieldChoiceRepeater;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            AddButton.Click += new EventHandler(AddButton_Click);
        }

        /// <summary>
        /// A callback's view state is never saved, so the order that the client last sent is
        /// posted in the hidden input too, and applied on the next postback.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (FiledChoicesInputHidden.Value.Length > 0)
                RaiseCallbackEvent(FiledChoicesInputHidden.Value);
            // Cleared so the same order is not applied again on a later postback.
            FiledChoicesInputHidden.Value = string.Empty;
        }

        /// <summary>
        /// Registers a client callback that sends the new choice order, as client ids joined by
        /// ";", whenever the list is re-sorted; the order is kept in the hidden input as well.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            ClientScriptManager cs = Page.ClientScript;
            var uniqueID = this.UniqueID;
            // The client handler is an empty function, so the callback's result is ignored. The
            // final false makes the calls synchronous.
            var callbackReference = cs.GetCallbackEventReference(this, "arg", "function() {}", "ctx", false);
            // The function name includes this control's UniqueID, and the startup script below
            // calls it by that name.
            var callbackScript = "function CallServer" + uniqueID + "(arg, ctx) { " + callbackReference + "; };";
            cs.RegisterClientScriptBlock(this.GetType(), "CallSendOrder", callbackScript, true);

            string script = @"
$(function() {
	$('#" + FieldChoiceRepeater.ClientID + @" .drag-handle').draghandle();
	var editable = $('#" + FieldChoiceRepeater.ClientID + @"').sortable({ force:1, handle: '.drag-handle', placeholder: 'card', copy: true,
		update: function(evt) {
			CallServer" + uniqueID + @"($('#" + FiledChoicesInputHidden.ClientID + @"').val($('#" + FieldChoiceRepeater.ClientID + @" .drag-handle').map(
				function() { return $(this).attr('data-clientid') }).toArray().join(';')).val(), this);
		}
	});
});";
            cs.RegisterStartupScript(this.GetType(), "sortable_choices", script, true);
        }

        public void SaveData(UserProfileField field)
        {
            // Choices are taken in the current list order, so the saved order follows the last
            // drag.
            var fieldChoices = GetFieldChoices();
            var parameters = new List<IFragmentParameters>();
            foreach (var container in fieldChoices)
            {
                var choice = container.FieldChoice;
                // A container without a client id reads the "new" name and value boxes. Any other
                // container reads the inputs named from its client id, the repeater's naming
                // container and the _value or _name suffix.
                var value = (container.ClientID == null || container.ClientID == string.Empty) ? Request.Form[NewValue.UniqueID] : Request.Form[container.ClientID + "_" + FieldChoiceRepeater.NamingContainer.UniqueID + "$" + container.ClientID + "_value"];
                var name = (container.ClientID == null || container.ClientID == String.Empty) ? Request.Form[NewName.UniqueID] : Request.Form[container.ClientID + "_" + FieldChoiceRepeater.NamingContainer.UniqueID + "$" + container.ClientID + "_name"];

                // An unchanged choice is reused as is. An edited or new row with a non-empty name
                // and value gets a parameter carrying its stored id, or Guid.Empty when it has no
                // stored choice. A row with an empty name or value is dropped.
                if (choice != null && choice.Name == name && choice.Value == value)
                    parameters.Add(choice);
                else if (value != null && value.Length > 0 && name != null && name.Length > 0)
                    parameters.Add(new FieldChoiceParameter(choice == null ? Guid.Empty : choice.ID, name, value));
            }

            UserProfileService.UpdateUserProfileField(field, parameters);
        }

        /// <summary>
        /// Appends the typed name and value to the list kept in view state.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            var fieldChoices = GetFieldChoices();
            // New rows get an id of "n" plus a dashless Guid, while stored ones get "c" plus their
            // own id, so the two kinds cannot clash.
            fieldChoices.Add(new FieldChoiceContainer { FieldChoice = new UserProfileFieldChoice { Name = NewName.Text, Value = NewValue.Text }, ClientID = "n" + Guid.NewGuid().ToString("N") });
            // Written back explicitly so that a list built fresh from the data source is stored
            // too.
            ViewState[ClientID + "_fieldChoices"] = fieldChoices;
            NewName.Text = NewValue.Text = string.Empty;
            DataBind();
        }

        public UserProfileField DataSource
        {
            // Kept in view state under a key that includes this control's ClientID, so the field
            // object must be serializable.
            get { return (UserProfileField)ViewState[ClientID + "_ds"]; }
            set { ViewState[ClientID + "_ds"] = value; }
        }

        public override void DataBind()
        {
            FieldChoiceRepeater.DataSource = GetFieldChoices();
            FieldChoiceRepeater.DataBind();
            base.DataBind();
        }

        protected List<FieldChoiceContainer> GetFieldChoices()
        {
            // When nothing is stored, the list is built from DataSource but not saved. Only
            // AddButton or a reorder stores it.
            var value = ViewState[ClientID + "_fieldChoices"];
            if (value == null)
            {
                value = new List<FieldChoiceContainer>();
                if (DataSource != null)
                {
                    foreach (var choice in DataSource.Choices)
                        ((List<FieldChoiceContainer>)value).Add(new FieldChoiceContainer { FieldChoice = choice, ClientID = "c" + choice.ID.ToString("N") });
                }
            }

            return (List<FieldChoiceContainer>)value;
        }

        /// <summary>
        /// Rebuilds the list in the order of the ids received. Empty parts and unknown ids are
        /// skipped, and an id sent twice adds the same choice twice. Choices whose ids are not sent
        /// are dropped from the list.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {
            var list = new List<FieldChoiceContainer>();
            foreach (var clientID in eventArgument.Split(';'))
            {
                if (clientID != null && clientID.Length > 0)
                {
                    foreach (var param in GetFieldChoices())
                    {
                        if (param.ClientID == clientID)
                        {
                            list.Add(param);
                            break;
                        }
                    }
                }
            }

            ViewState[ClientID + "_fieldChoices"] = list;
        }

        public string GetCallbackResult()
        {
            // Always returns "True".
            return true.ToString();
        }

        /// <summary>
        /// Marked serializable so that lists of it can be kept in view state.
        /// </summary>
        [Serializable]
        protected class FieldChoiceContainer
        {
            public UserProfileFieldChoice FieldChoice;
            public string ClientID;
        }
    }
}
