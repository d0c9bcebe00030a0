/*
 * A form control that wraps a lookup text box used to search for and pick directory groups. The
 * inner box is the wrapped content: it is created on demand and prefilled with one item per entry
 * in SelectedGroups, and most public properties pass straight through to it. On load it wires the
 * names of the client handlers and the no-value text. On pre-render it registers a callback
 * reference, a script include and an inline script that gives the client the prefix, the no-match
 * text, the thresholds, the search type and the mapped-group flag. Client callbacks arrive through
 * ICallbackEventHandler and go to a shared helper, which also writes the box's values and reads
 * them back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

using CommunityServer.Ldap;

using Valbeto.Evolution.Controls;
using Valbeto.Glow;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    /// <summary>
    /// Creates a <see cref="Valbeto.Glow.LookUpTextBox"/> for selecting LDAP groups.
    /// </summary>
    [ValidationProperty("RawValue")]
    public class LdapGroupLookUpTextBox : WrappedContentBase, ICallbackEventHandler
    {
        #region Properties

        /// <summary>
        /// Null until the wrapped control exists, or when it is of another type. The pass-through
        /// members below require it to be non-null.
        /// </summary>
        protected LookUpTextBox LookUpTextBox
        {
            get { return WrappedControl as LookUpTextBox; }
        }

        /// <summary>
        /// Null until SetLookUpTextBoxValues runs. It lasts only for the current request and is not
        /// kept in view state.
        /// </summary>
        string _rawValue = null;

        /// <summary>
        /// The delimited raw value posted by the lookup box, or the one that
        /// SetLookUpTextBoxValues set; this is the property checked by validation.
        /// </summary>
        public string RawValue
        {
            get
            {
                // A value set during this request wins. Otherwise the value is read from the
                // posted field named after the inner box's UniqueID plus "_rawValue", which is
                // null on a first GET.
                return _rawValue ?? Request.Form[this.LookUpTextBox.UniqueID + "_rawValue"];
            }
        }

        #region Delegate-calls
        public Color BackColor { get { return LookUpTextBox.BackColor; } set { LookUpTextBox.BackColor = value; } }
        public Color BorderColor { get { return LookUpTextBox.BorderColor; } set { LookUpTextBox.BorderColor = value; } }
        public BorderStyle BorderStyle { get { return LookUpTextBox.BorderStyle; } set { LookUpTextBox.BorderStyle = value; } }
        public Unit BorderWidth { get { return LookUpTextBox.BorderWidth; } set { LookUpTextBox.BorderWidth = value; } }
        public string TextBoxCssClass { get { return LookUpTextBox.TextBoxCssClass; } set { LookUpTextBox.TextBoxCssClass = value; } }
        public bool Enabled { get { return LookUpTextBox.Enabled; } set { LookUpTextBox.Enabled = value; } }
        /// <summary>
        /// There is no setter because FontInfo is changed in place through the returned object.
        /// </summary>
        public FontInfo Font { get { return LookUpTextBox.Font; } }
        public Color ForeColor { get { return LookUpTextBox.ForeColor; } set { LookUpTextBox.ForeColor = value; } }
        public Unit Height { get { return LookUpTextBox.Height; } set { LookUpTextBox.Height = value; } }
        public string OnChangeClientFunction { get { return LookUpTextBox.OnChangeClientFunction; } set { LookUpTextBox.OnChangeClientFunction = value; } }
        public short TabIndex { get { return LookUpTextBox.TabIndex; } set { LookUpTextBox.TabIndex = value; } }
        public string ToolTip { get { return LookUpTextBox.ToolTip; } set { LookUpTextBox.ToolTip = value; } }
        /// <summary>
        /// The character that separates ids in RawValue. SetLookUpTextBoxValues joins the ids with
        /// it.
        /// </summary>
        public char ValueDelimiter { get { return LookUpTextBox.ValueDelimiter; } set { LookUpTextBox.ValueDelimiter = value; } }
        public Unit Width { get { return LookUpTextBox.Width; } set { LookUpTextBox.Width = value; } }
        public bool EnableDuplicates { get { return LookUpTextBox.EnableDuplicates; } set { LookUpTextBox.EnableDuplicates = value; } }
        public int MaximumSelections { get { return LookUpTextBox.MaximumSelections; } set { LookUpTextBox.MaximumSelections = value; } }
        public bool IncludeMappedGroups
        {
            // Defaults to false when never set. It is stored in this control's own view state, not
            // the inner box's.
            get { return ViewState["IncludeMappedGroups"] == null ? false : (bool)ViewState["IncludeMappedGroups"]; }
            set { ViewState["IncludeMappedGroups"] = value; }
        }

        /// <summary>
        /// Kept only in a field, not in view state, so it is null on each request until code sets
        /// it.
        /// </summary>
        List<LdapGroupEntity> _selectedGroups = null;
        public List<LdapGroupEntity> SelectedGroups
        {
            get { return _selectedGroups; }
            set { _selectedGroups = value; }
        }

        /// <summary>
        /// Auto-properties, not kept in view state. Both start at 0 and are written into the client
        /// script at pre-render.
        /// </summary>
        public int MaximumLookUpCount
        {
            get;
            set;
        }

        public int MinimumCharactersToLookUp
        {
            get;
            set;
        }

        #endregion //Delegate-calls

        protected override ConfigurationTriState RecreateChildControlsOnDataBind { get; set; }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Reuses an existing inner box or creates and adds a new one, then clears and refills its
        /// items, so a second call does not duplicate entries.
        /// </summary>
        protected override void CreateDefaultContentControls(Control control)
        {
            LookUpTextBox newLookUpTextBox = WrappedControl as LookUpTextBox;
            if(newLookUpTextBox == null)
            {
                newLookUpTextBox = new LookUpTextBox();
                control.Controls.Add(newLookUpTextBox);
            }
            newLookUpTextBox.Items.Clear();

            // With no selected groups, the box is left with no items.
            if (SelectedGroups != null && SelectedGroups.Count > 0)
            {
                newLookUpTextBox.Items.AddRange(CreateLookUpItems(SelectedGroups));
            }
        }

        protected override void BindDefaultContent(Control control, IDataItemContainer dataItemContainer)
        {
            if(dataItemContainer == null) return;
        }

        /// <summary>
        /// Builds the message shown when a search finds nothing. It uses the current data item's
        /// key when there is a data item, and a generic phrase from resources when there is not.
        /// </summary>
        protected string GetNoMatchText()
        {
            if (ApiContext.Instance != null && ApiContext.Instance.Context != null && ApiContext.Instance.Context.DataItem != null)
            {
                // The direct cast throws if the context's data item is not a directory group
                // entity.
                string groupKey = ((CommunityServer.Ldap.LdapGroupEntity)ApiContext.Instance.Context.DataItem).Key;

                return string.Format(ResourceManager.GetString("lookup_no_match"), groupKey);

            }
            return string.Format(ResourceManager.GetString("lookup_no_match"), ResourceManager.GetString("lookup_these_values"));
        }

        protected virtual string FormatSuggested(LdapGroupEntity group)
        {
            // Double quotes in the name are doubled. Example: the name Ops "A" with the key ops1
            // gives Ops ""A"" (ops1).
            return group.Name.Replace("\"", "\"\"") + " (" + group.Key + ")";
        }

        /// <summary>
        /// By default this gives the same text as the suggestion; a subclass can make the two
        /// differ.
        /// </summary>
        protected virtual string FormatSelected(LdapGroupEntity group)
        {
            return group.Name.Replace("\"", "\"\"") + " (" + group.Key + ")";
        }

        /// <summary>
        /// One look-up item per group: its key as the value, shown as FormatSuggested and
        /// FormatSelected give it.
        /// </summary>
        protected internal IEnumerable<LookUpTextBoxItem> CreateLookUpItems(List<LdapGroupEntity> groups)
        {
            // ConvertAll keeps the order of the groups. A null list throws.
            return groups.ConvertAll(group => new LookUpTextBoxItem(group.Key, FormatSuggested(group), FormatSelected(group)));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Each hook names a client-side function by its global name.
            LookUpTextBox.OnClientChange = "LdapLookUpTextBox_OnChange";
            LookUpTextBox.OnClientCallback = "LdapLookUpTextBox_OnCallback";
            LookUpTextBox.OnClientClear = "LdapLookUpTextBox_OnClear";
            LookUpTextBox.OnClientLookUp = "LdapLookUpTextBox_OnLookUp";

            LookUpTextBox.NoValueText = ResourceManager.GetString("lookup_no_value");
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            ClientScriptManager cs = Page.ClientScript;
            // The reference makes the client call RaiseCallbackEvent and then GetCallbackResult on
            // the server. The final true makes the call asynchronous.
            string callback = cs.GetCallbackEventReference(this, "requestArg", "receiveServerData", "requestCtx", true);

            // The include is keyed by type and name, so several instances on one page include the
            // script only once.
            Page.ClientScript.RegisterClientScriptInclude(this.GetType(), "CommunityServer.Controls.Legacy.LdapGroupLookUpTextBox.js", ResolveUrl("~/utility/ldapgrouplookuptextbox.js"));

            // Single quotes in the no-match text are escaped to keep the JavaScript string literal
            // valid. The flag is lowercased because Boolean.ToString gives True or False, which is
            // not valid JavaScript. Unset counts become 0, for example
            // "CSControl.MinimumCharacters = 0;".
            string script = @"var CSControl = jQuery.valbeto.evolution.widgets.ldapGroupLookUpTextBox, CSPrefix = '" + LookUpTextBox.GetPrefix() + "'; CSControl.NoMatchText = '" + GetNoMatchText().Replace("'","\\'") + "'; CSControl.MinimumCharacters = " + MinimumCharactersToLookUp.ToString() + "; CSControl.MaximumResults = " + MaximumLookUpCount.ToString() + "; CSControl.SearchContentType = '" + GetSearchContentType() + "'; CSControl.IncludeMappedGroups = " + IncludeMappedGroups.ToString().ToLower() + ";";

            // The same script is registered twice: once as a client script block, and once as a
            // startup script through ScriptManager, which also emits it on partial postbacks.
            cs.RegisterClientScriptBlock(this.GetType(), typeof(LdapGroupLookUpTextBox) + ".Script", script, true);

            ScriptManager.RegisterStartupScript(this, typeof(LdapGroupLookUpTextBox), typeof(LdapGroupLookUpTextBox) + ".Script", script, true);
        }

        public string GetCallbackResult()
        {
            return ControlPanelLookUpTextBoxHelper.GetCallbackResult(this);
        }

        /// <summary>
        /// Both halves of the callback pair are forwarded to the shared helper, with this control
        /// passed as the source.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {
            ControlPanelLookUpTextBoxHelper.RaiseCallbackEvent(this, eventArgument);
        }

        protected void SetLookUpTextBoxValues<T>(List<T> values, string prefix, Func<T, string> getIdFromValue, Func<T, string> getSuggestedHtml, Func<T, string> getSelectedHtml)
        {
            // Joins the ids with the box's delimiter and places the result in the raw value; the
            // posted form is read-only.
            string rawString = common.TextFormatter.Join(values.ConvertAll(value => getIdFromValue(value)).ToArray(), this.LookUpTextBox.ValueDelimiter.ToString());
            // Set before the script is built, so RawValue and validation see the new ids during
            // this same request. Example: ids 3 and 7 with ',' as the delimiter give "3,7".
            _rawValue = rawString;

            // The helper's script include is handed to the initialization script so the client
            // helpers load along with it.
            ClientScriptInclude include = ControlPanelLookUpTextBoxHelper.CreateLookUpTextBoxHelpersScriptInclude(this.LookUpTextBox.SourceName, this.LookUpTextBox.GetType(), Page);

            ControlPanelLookUpTextBoxHelper.SetUpInitializationScript(this, LookUpTextBox, prefix, rawString, Page, values, getSuggestedHtml, getSelectedHtml, include);
        }

        /// <summary>
        /// Reads the posted values back through the helper, turning each id into an object with the
        /// supplied lookup function.
        /// </summary>
        protected List<T> GetValuesFromLookUpTextBox<T>(string prefix, Func<string, T> getObjectByIdFunc)
        {
            return ControlPanelLookUpTextBoxHelper.GetValuesFromLookUpTextBox(this, prefix, getObjectByIdFunc);
        }

        protected List<string> GetUniqueValuesFromLookUpTextBox(string prefix)
        {
            return ControlPanelLookUpTextBoxHelper.GetUniqueValuesFromLookUpTextBox(this, prefix);
        }

        #region Methods
        protected string GetSearchContentType()
        {
            // A fixed search type that is passed to the client script.
            return "LdapGroup";
        }
        #endregion //Methods
        #endregion
    }
}
