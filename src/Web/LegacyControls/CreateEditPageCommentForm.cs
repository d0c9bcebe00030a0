/*
 * Form control for adding a comment to a wiki page. AddPropertyControls creates the body editor,
 * submit button and validator placeholder under fixed IDs. AttachChildControls looks them up by
 * those same IDs before the base form wires them, so the two lists must stay in step. The page
 * being commented on sits in the form's resource items, and DataItems hands it over together with
 * a freshly built comment. SavePageComment appends the comment to a list kept in the data store,
 * and AccessCheck throws when the wiki, the user or edit permission is missing.
 */
using System;
using System.Data;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Valbeto.Evolution.Controls;
using Valbeto.Evolution.Extensibility.Api.Entities.Version1;
using Valbeto.Evolution.Extensibility.Api.Version1;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Globalization;
using Valbeto.Evolution.Wikis.Internal.Page;
using Valbeto.Evolution.Wikis.Internal.Wiki;
using Page = Valbeto.Evolution.Wikis.Internal.Page.Page;


namespace Valbeto.Evolution.Web.LegacyControls
{
	public partial class CreateEditPageCommentForm : WrappedFormBase, IDataItemsContainer
	{

        #region Control Member Vars
        protected Editor BodyEditor;
        protected IButton SubmitButton;
        protected System.Web.UI.WebControls.CustomValidator CustomValidator;
        #endregion

        #region Properties

        /// <summary>
        /// Defines the action to take after the form is processed successfully
        /// </summary>
        [
        System.ComponentModel.DefaultValue( ( string ) null ),
        System.ComponentModel.Browsable( false ),
        PersistenceMode( PersistenceMode.InnerProperty ),
        System.ComponentModel.Description( "Defines the action to take after the form is processed successfully" )
        ]
        public virtual Actions SuccessActions
        {
            // Stored through the form's property store rather than view state.
            get { return ( Actions ) this.GetPropertyValue( "SuccessActions", null ); }
            set { this.SetPropertyValue( "SuccessActions", value ); }
        }


        /// <summary>
        /// The control IDs are kept in view state so they survive postbacks.
        /// </summary>
        public string BodyEditorId
        {
            get { return ( string ) this.ViewState[ "BodyEditorId" ]; }
            set { this.ViewState[ "BodyEditorId" ] = value; }
        }

        public string SubmitButtonId
        {
            get { return ( string ) this.ViewState[ "SubmitButtonId" ]; }
            set { this.ViewState[ "SubmitButtonId" ] = value; }
        }

        public string CustomValidatorId
        {
            get { return ( string ) this.ViewState[ "CustomValidatorId" ]; }
            set { this.ViewState[ "CustomValidatorId" ] = value; }
        }

        public string SubFormIds
        {
            get { return ( string ) this.ViewState[ "SubFormIds" ]; }
            set { this.ViewState[ "SubFormIds" ] = value; }
        }

        public override object DataSource
        {
            get
            {
                // The data source is the submit button's CommandArgument, so it works only after
                // AttachChildControls has assigned SubmitButton. A non-string value fails the cast
                // in the setter.
                return this.SubmitButton.CommandArgument;
            }
            set
            {
                this.SubmitButton.CommandArgument = ( string ) value;
            }
        }

        public virtual Page WikiPage
        {
            get
            {
                // Returns null when the "Content" item is missing or is not a wiki Page.
                return this.ResourcesProperty.ResourceItems[ "Content" ] as Page;
            }

            set
            {
                this.ResourcesProperty.ResourceItems[ "Content" ] = value;
            }
        }


        #endregion

        #region Form methods

        protected override void AddPropertyControls()
        {
            // The body is required and binds to the comment's Body property.
            var bodyEditor = new EditorProperty
                        {
                            ID = "BodyEditor",
                            IsRequired = true,
                            PropertyName = "Body",
                            OverrideCompatabilityKey = GlobalizationWeb.GetString(Components.Globalization.Core_Components, "Next.CommentBodyLabel"),
                            DataProperty = "Body"
                        };

            this.Controls.Add(bodyEditor);
            this.Controls.Add(new SubmitButtonListProperty { ID = "SubmitButton" });
            this.Controls.Add(new LiteralProperty { ID = "CustomValidator" });
        }

        protected override void AttachChildControls()
        {
            // The fields are resolved before base.AttachChildControls runs, so the base sees the
            // editor, button and validator. SubFormIds names the body editor as the only sub-form.
            this.SaveAsWhatPropertyName = "SaveAsWhat";
            this.BodyEditor = this.GetControlById( "BodyEditor" ) as Editor;
            this.SubmitButton = this.GetControlById( "SubmitButton" ) as IButton;
            this.CustomValidator = this.GetControlById( "CustomValidator" ) as System.Web.UI.WebControls.CustomValidator;
            this.SubFormIds = "BodyEditor";
            this.FooterContent.Visible = true;
            base.AttachChildControls();
        }

        public override void DataBind()
        {
            // The editor is configured before the child controls bind.
            this.ConfigureEditor();

            base.DataBind();
        }

        /// <summary>
        /// Stores the comment's page, user, date and body in the page comments store.
        /// </summary>
        protected virtual Comment SavePageComment(Comment pageComment)
        {
            // The whole list is loaded, extended and saved back under "PageComments". Only the
            // page id, user name, creation date and body are kept, and the same comment object is
            // returned.
            var comments = Components.DataStore.Load<System.Collections.Generic.List<PageComment>>("PageComments");
            comments.Add(new PageComment { PageId = this.WikiPage.Id, Username = pageComment.User.Username, DateCreated = pageComment.DateCreated, Body = pageComment.Body });
            Components.DataStore.Save("PageComments", comments);
            return pageComment;
        }

        protected virtual Comment PopulatePageComment()
        {
            // A new comment is built on every call, stamped with the current UTC time and marked
            // approved. It is tied to the current page and the accessing user, and its body comes
            // from the editor text.
            return new Comment()
                       {
                           Types = { ContentTypes.Comment, ContentTypes.PageComment },
                           Container = this.WikiPage,
                           User = PublicApi.Users.AccessingUser,
                           DateCreated = DateTime.UtcNow,
                           IsApproved = true,
                           Body = this.BodyEditor.Text
                       };
        }
        #endregion

        #region Implementation

        protected virtual void AccessCheck(Wiki wiki, Valbeto.Evolution.Components.User user, Page page, Comment pageComment)
        {
            // The checks run in order: a missing wiki gives 404, a missing user gives a
            // not-authenticated error, and a page whose permissions deny editing gives 403.
            if (wiki == null)
            {
                throw new Valbeto.Glow.RequestException(GlobalizationWeb.GetString(Components.Globalization.Wikis_General, "error.WikiDoesNotExist"), System.Net.HttpStatusCode.NotFound);
            }

            if (user == null)
            {
                throw new Exceptions.NotAuthenticatedException();
            }

            // A null page, or a page without permissions, passes.
            if (page != null)
            {
                if (page.Permissions != null && !page.Permissions.CanEdit)
                {
                    throw new Valbeto.Glow.RequestException(GlobalizationWeb.GetString(Components.Globalization.Core_Components, "Error.PermissionDenied"), System.Net.HttpStatusCode.Forbidden);
                }
            }
        }

        #endregion

        #region IDataItemsContainer Members

        public object[] DataItems
        {
            get
            {
                // Each read builds a new comment, so two reads give two objects whose creation
                // times can differ.
                return new object[] { this.WikiPage, this.PopulatePageComment() };
            }
        }

        #endregion
    }
}
