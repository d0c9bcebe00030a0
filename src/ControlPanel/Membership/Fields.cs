/*
 * A control panel page listing the site's user profile fields in a repeater: only fields that
 * belong to no application and are not badges, ordered by name. Binding the page builds the grid.
 * The markup can turn a stored field-type number into a localized name. It can also evaluate
 * tokens in field text through a token service resolved at init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.Controls.Base;
using Valbeto.Evolution.ControlPanel.UI;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class Fields : BaseMembershipPage
    {
        #region aspx controls
        protected Repeater FieldList;
        protected IContentFragmentTokenService _tokenService;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            _tokenService = Valbeto.Evolution.Context.Current.Resolve<IContentFragmentTokenService>();
            // BuildGrid runs whenever the page is data-bound.
            DataBinding += delegate { BuildGrid(); };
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
                                          ResourceManager.GetString("userControlPanelHome_Fields"),
                                          BreadCrumbs.RemoveLast()
                                      }
                              };
        }

        protected void BuildGrid()
        {
            this.FieldList.DataSource = GetFields();
            this.FieldList.DataBind();
        }

        protected IEnumerable<UserProfileField> GetFields()
        {
            // Application fields and badge fields are filtered out. ToArray evaluates the query
            // once, so the repeater enumerates a fixed list.
            return (from f in this.UserProfileService.GetUserFields()
                    where f.ApplicationKey == string.Empty
                    where f.FieldType != UserProfileFieldType.Badge
                    orderby f.Name
                    select f).ToArray();
        }

        protected string GetFieldTypeName(int fieldTypeID)
        {
            // Each known type maps to its own resource string; Dropdown, for example, maps to
            // ControlPanel_Field_Type_Dropdown.
            switch ((UserProfileFieldType)fieldTypeID)
            {
                case UserProfileFieldType.Badge:
                    return ResourceManager.GetString("ControlPanel_Field_Type_Badge");
                case UserProfileFieldType.Checkbox:
                    return ResourceManager.GetString("ControlPanel_Field_Type_Checkbox");
                case UserProfileFieldType.DateTime:
                    return ResourceManager.GetString("ControlPanel_Field_Type_DateTime");
                case UserProfileFieldType.Dropdown:
                    return ResourceManager.GetString("ControlPanel_Field_Type_Dropdown");
                case UserProfileFieldType.Int:
                    return ResourceManager.GetString("ControlPanel_Field_Type_Int");
                case UserProfileFieldType.Radio:
                    return ResourceManager.GetString("ControlPanel_Field_Type_Radio");
                case UserProfileFieldType.Text:
                    return ResourceManager.GetString("ControlPanel_Field_Type_Text");
                case UserProfileFieldType.Token:
                    return ResourceManager.GetString("ControlPanel_Field_Type_Token");
                case UserProfileFieldType.TokenString:
                    return ResourceManager.GetString("ControlPanel_Field_Type_TokenString");
            }

            // An unlisted number falls through to the enum's member name, or to the number itself
            // when no member has that value: 99 gives "99".
            return ((UserProfileFieldType)fieldTypeID).ToString();
        }

        protected string ProcessTokens(string value)
        {
            // The value is both the input and the output, so the result is whatever TryEvaluate
            // writes, whether or not it succeeds.
            _tokenService.TryEvaluate(value, out value);
            return value;
        }
    }
}
