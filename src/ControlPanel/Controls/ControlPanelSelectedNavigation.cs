/*
 * Holds which of three tab levels and which nav item are selected, so navigation markup can read
 * them during the current request. OnInit copies any values that earlier code left in the
 * request's item bag into view state. Each getter then prefers the view-state value and falls back
 * to the request parameter of the same name. Setters ignore null, so a missing item never erases a
 * stored value.
 */
using System;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    /// <summary>
    /// Keeps the current tab and nav item from the request items, which the getters return before
    /// the query string's values.
    /// </summary>
    public class ControlPanelSelectedNavigation : Control
    {
        /// <summary>
        /// Each key is both the view-state key and the request parameter name for its level.
        /// </summary>
        protected string SelectedTabQueryStringKey = "cps_t1";
        protected string SelectedTabQueryStringKey2 = "cps_t2";
        protected string SelectedTabQueryStringKey3 = "cps_t3";
        protected string SelectedNavItemQueryStringKey = "cps_mi1";
        protected override void OnInit(EventArgs e)
        {
            // Each item is read with "as string", so an item that is not a string sets null, which
            // the setter then ignores.
            object currentTab = ApiContext.Instance.Context.Items["CurrentTab"];
            if (currentTab != null)
            {
                this.SelectedTab = currentTab as string;
            }

            object currentTab2 = ApiContext.Instance.Context.Items["CurrentTab2"];
            if (currentTab2 != null)
            {
                this.SelectedTab2 = currentTab2 as string;
            }

            object currentTab3 = ApiContext.Instance.Context.Items["CurrentTab3"];
            if (currentTab3 != null)
            {
                this.SelectedTab3 = currentTab3 as string;
            }

            object currentNavItem = ApiContext.Instance.Context.Items["CurrentNavItem"];
            if (currentNavItem != null)
            {
                this.SelectedNavItem = currentNavItem as string;
            }

        }

        public string SelectedTab
        {
            get
            {
                // Example: with nothing in view state and a request of ?cps_t1=users, this returns
                // "users". Page.Request[key] searches the query string, form, cookies and server
                // variables in turn.
                return (string)ViewState[this.SelectedTabQueryStringKey] ?? Page.Request[this.SelectedTabQueryStringKey];
            }
            set
            {
                // Null is skipped so the fallback to the request stays in effect. An empty string
                // is stored, and it then wins over the request.
                if (value != null)
                {
                    ViewState[this.SelectedTabQueryStringKey] = value;
                }
            }
        }

        public string SelectedTab2
        {
            get
            {
                return (string)ViewState[this.SelectedTabQueryStringKey2] ?? Page.Request[this.SelectedTabQueryStringKey2];
            }
            set
            {
                if (value != null)
                {
                    ViewState[this.SelectedTabQueryStringKey2] = value;
                }
            }
        }

        public string SelectedTab3
        {
            get
            {
                return (string)ViewState[this.SelectedTabQueryStringKey3] ?? Page.Request[this.SelectedTabQueryStringKey3];
            }
            set
            {
                if (value != null)
                {
                    ViewState[this.SelectedTabQueryStringKey3] = value;
                }
            }
        }

        public string SelectedNavItem
        {
            get
            {
                return (string)ViewState[this.SelectedNavItemQueryStringKey] ?? Page.Request[this.SelectedNavItemQueryStringKey];
            }
            set
            {
                if (value != null)
                {
                    ViewState[this.SelectedNavItemQueryStringKey] = value;
                }
            }
        }
    }
}
