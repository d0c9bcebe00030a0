/*
 * Script-callable web service that checks proposed names, email addresses and passwords before a
 * form is submitted. Each method returns a ValidationResult that becomes valid when the lookup
 * finds no conflict or the rules pass. Most failures carry a localized message. The checks are
 * independent of each other and keep no state between calls.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Script.Services;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Extensibility.Api.Entities.Version1;
using Valbeto.Evolution.Extensibility.Api.Version1;
using Valbeto.Evolution.Extensibility.UI.Version1;
using Valbeto.Evolution.Globalization;
using Valbeto.Evolution.Specialized;
using Valbeto.Evolution.UrlBuilding;
using Valbeto.Evolution.UserValidation;
using PublicApi = Valbeto.Evolution.Extensibility.Version1.PublicApi;
using GroupType = Valbeto.Evolution.Extensibility.Version1.GroupType;
using GroupTypes = Valbeto.Evolution.Extensibility.Version1.GroupTypes;


namespace Valbeto.Evolution.Web.Utility
{
    /// <summary>
    /// ScriptService lets ASP.NET AJAX clients call the web methods and receive JSON.
    /// </summary>
    [ScriptService]
    public class Core_Validator : WebService
    {
        /// <summary>
        /// IsValid tells the caller whether to accept the input; Message stays null when a check
        /// sets no text.
        /// </summary>
        public class ValidationResult
        {
            public bool IsValid { get; set; }

            public string Message { get; set; }
        }

        public IMailingLists MailingLists
        {
            // Mailing lists come from a different PublicApi than the one aliased at the top of the
            // file.
            get { return Valbeto.Evolution.Extensibility.Api.PublicApi.MailingLists; }
            
        }

        [WebMethod]
        public ValidationResult IsMailingListNameAvailable(string mailingListName, string existingMailingListId)
        {
            // Only the first list matching the name is fetched.
            var existingList = MailingLists.Get(new MailingListsGetOptions
            {
                Name = mailingListName,
                PageSize = 1
            }).FirstOrDefault();
            // A taken name passes only when the list that holds it has the id existingMailingListId,
            // so an edited list can keep its own name.
            if (existingList != null && !string.Equals(existingList.Id.ToString(), existingMailingListId, StringComparison.InvariantCultureIgnoreCase))
            {
                // The name fills the {0} slot of the localized template. For example, a name held
                // by list 12 passes when existingMailingListId is "12" and fails when it is null
                // or "7".
                return new ValidationResult
                            {
                                IsValid = false,
                                Message = string.Format(GlobalizationWeb.GetString(Components.Globalization.Core_Components, "redlist.addGroup.NameTaken"), mailingListName)
                            };
            }

            return new ValidationResult { IsValid = true };
        }

        [WebMethod]
        public ValidationResult IsEmailAvailable(string email)
        {
            var result = new ValidationResult { IsValid = false };

            // Valid only when no user has this email; a taken email returns invalid with no
            // message.
            if (PublicApi.Users.Get(new UsersGetOptions() { Email = email, PageSize = 1 }).TotalCount == 0)
            {
                result.IsValid = true;
            }

            return result;
        }

        [WebMethod]
        public ValidationResult IsPasswordValid(string password)
        {
            var result = new ValidationResult { IsValid = false };

            // A null or empty password stays invalid with no message.
            if (!string.IsNullOrEmpty(password))
            {

                var validation = new Validation();
                // The length and strength rules take their minimums from global configuration.
                // When either rule fails, the validation summary becomes the message.
                validation.Validate(
                    () => new AccountPasswordLengthRule(password, PublicApi.GlobalConfiguration.GetInt32Property("core.minpasswordlength", "4")),
                    () => new AccountPasswordStrengthRule(password, PublicApi.GlobalConfiguration.GetInt32Property("core.minpasswordscore", "-1")));
                if (validation.IsValid)
                {
                    result.IsValid = true;
                }
                else
                {
                    result.Message = validation.Summary;
                }
            }
            return result;
        }

        [WebMethod]
        public ValidationResult IsUsernameAvailable(string username)
        {
            var result = new ValidationResult { IsValid = false };

            var validationResult = GroupNameValidator.ValidateUserName(username);
            // Any result other than Available is a failure. Reserved words and invalid names get
            // their own messages, and every other result reports the name as taken.
            if (validationResult != GroupNameValidationResult.Available)
            {
                if (validationResult == GroupNameValidationResult.ReservedWord)
                {
                    result.Message = GlobalizationWeb.GetString("Controls.CreateUser", "usernamereserved");
                }
                else if (validationResult == GroupNameValidationResult.Invalid)
                {
                    result.Message = GlobalizationWeb.GetString("Controls.CreateUser", "usernameinvalid");
                }
                else
                {
                    result.Message = GlobalizationWeb.GetString("Controls.CreateUser", "usernametaken");
                }
            }
            else
            {
                result.IsValid = true;
            }

            return result;
        }

        [WebMethod]
        public ValidationResult IsGroupNameAvailable(string groupName, int parentGroupId)
        {
            var result = new ValidationResult { IsValid = false };

            // A returned id means a group with that name already exists under the given parent.
            int? existingGroupId = PublicApi.Groups.CheckAvailability(groupName, parentGroupId);
            if (existingGroupId.HasValue)
            {
                result.Message = GlobalizationWeb.GetString("CP_NewGroup", "groupnametaken");
            }
            else
            {
                result.IsValid = true;
            }

            return result;
        }


        [WebMethod]
        public ValidationResult IsWikiPageNameAvailable(string pageName, int wikiId, int pageId, int parentPageId)
        {
            var result = new ValidationResult { IsValid = false };

            // A returned id means the page name is already in use, so the check fails with the
            // name-taken message.
            var existingPageId = PublicApi.WikiPages.CheckPageNameAvailability(pageName, wikiId, pageId, parentPageId);
            if (existingPageId.HasValue)
            {
                result.Message = GlobalizationWeb.GetString("WikiPageName", "nametaken");
            }
            else
            {
                result.IsValid = true;
            }

            return result;
        }
    }
}
