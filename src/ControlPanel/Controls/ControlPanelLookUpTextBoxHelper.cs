using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using CommunityServer.Ldap;
using Valbeto.Glow;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    /// <summary>
    /// The server side of the control panel's look-up boxes: the client callback that looks up
    /// the typed text, and the values posted by a box.
    /// </summary>
    public static class ControlPanelLookUpTextBoxHelper
    {
        /// <summary>
        /// Looks up the groups whose name or key contains the typed text; the result is one line
        /// per match: "value","suggested html","selected html".
        /// </summary>
        public static void RaiseCallbackEvent(Control control, string eventArgument)
        {
            var box = (LdapGroupLookUpTextBox)control;
            var matches = LdapDirectory.SearchGroups(eventArgument, box.MaximumLookUpCount);
            control.Page.Items[control] = string.Join("\n", box.CreateLookUpItems(matches).Select(i =>
                "\"" + i.Value.Replace("\"", "\"\"") + "\",\"" + i.SuggestedHtml + "\",\"" + i.SelectedHtml + "\""));
        }

        public static string GetCallbackResult(Control control)
        {
            return control.Page.Items[control] as string ?? string.Empty;
        }

        public static ClientScriptInclude CreateLookUpTextBoxHelpersScriptInclude(string sourceName, Type type, Page page)
        {
            return new ClientScriptInclude(type, sourceName + ".helpers", page.ResolveUrl("~/utility/" + sourceName + "-helpers.js"));
        }

        /// <summary>
        /// Registers the helpers' script and fills the box with the values, whose ids are the
        /// delimited raw string.
        /// </summary>
        public static void SetUpInitializationScript<T>(Control control, LookUpTextBox lookUpTextBox, string prefix, string rawString, Page page, List<T> values, Func<T, string> getSuggestedHtml, Func<T, string> getSelectedHtml, ClientScriptInclude include)
        {
            include.Register(page);
            string[] ids = rawString.Split(lookUpTextBox.ValueDelimiter);
            lookUpTextBox.Items.Clear();
            for (int i = 0; i < values.Count; i++)
                lookUpTextBox.Items.Add(new LookUpTextBoxItem(ids[i], getSuggestedHtml(values[i]), getSelectedHtml(values[i])));
        }

        public static List<T> GetValuesFromLookUpTextBox<T>(Control control, string prefix, Func<string, T> getObjectByIdFunc)
        {
            return PostedIds(control).ConvertAll(id => getObjectByIdFunc(id)).Where(v => v != null).ToList();
        }

        public static List<string> GetUniqueValuesFromLookUpTextBox(Control control, string prefix)
        {
            return PostedIds(control).Distinct().ToList();
        }

        static List<string> PostedIds(Control control)
        {
            var box = control.Controls.OfType<LookUpTextBox>().First();
            string raw = control.Page.Request.Form[box.UniqueID + "_rawValue"] ?? string.Empty;
            return raw.Split(new[] { box.ValueDelimiter }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
