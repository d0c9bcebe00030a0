/*
 * Drives an example page that shows the library controls with sample data. OnPreInit, the earliest
 * step, puts the current tab into the request items. OnLoad picks a seeded wiki page for the
 * comment form and fills the LDAP group box, the moderation list, the repeaters and the text
 * controls. OnPreRender shows the navigation's selected tabs once load-time code has run.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CommunityServer.Ldap;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.Controls;
using Valbeto.Evolution.Extensibility.Api.Entities.Version1;
using Valbeto.Evolution.Web.LegacyControls;
using Valbeto.Evolution.Wikis.Internal.Wiki;
using System.Linq;

namespace Valbeto.Evolution.Web.Examples
{
    /// <summary>
    /// The example page of the library controls: each control with the data it needs.
    /// </summary>
    public class ControlsExample : Page
    {
        protected LdapGroupLookUpTextBox Groups;
        protected ModerationLevelDropDownList Moderation;
        protected Literal ModerationValue;
        protected RepeaterPlusNone Fruits, Nothing, NoFruit;
        protected Literal ItemsBound;
        protected Valbeto.Evolution.ControlPanel.Controls.ResourceControl ResourceText;
        protected CSLabel Label;
        protected CSLiteral Literal;
        protected ResourceLabel Resource;
        protected Literal CreateError;
        protected ControlPanelSelectedNavigation Navigation;
        protected Literal SelectedTabs;
        protected Literal WikiPageTitle, CommentBody;
        protected CreateEditPageCommentForm CommentForm;

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
            // the current tab, as a page of the control panel puts it in the request items
            Context.Items["CurrentTab"] = "settings";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // the seeded wiki page of ?page= (the first when none is asked for), and the comment
            // shown once it is saved
            int pageId;
            // A missing or non-numeric ?page= leaves pageId at 0, which the next line treats as
            // the first page of any wiki. An unknown id gives a null WikiPage and an empty title.
            int.TryParse(Request.QueryString["page"], out pageId);
            CommentForm.WikiPage = DataStore.Load<List<Wiki>>("Wikis").SelectMany(w => w.Pages).FirstOrDefault(p => pageId == 0 || p.Id == pageId);
            WikiPageTitle.Text = CommentForm.WikiPage == null ? "" : HttpUtility.HtmlEncode(CommentForm.WikiPage.Title);
            // The success action casts the second item of its list to Comment and shows that
            // comment's body HTML-encoded.
            CommentForm.SuccessActions = new Actions { items => CommentBody.Text = HttpUtility.HtmlEncode(((Comment)items[1]).Body) };

            // the host's part: the groups posted in the box's raw value, the "staff" groups at first
            Groups.SelectedGroups = !IsPostBack ? LdapDirectory.SearchGroups("staff", 0)
                : (Groups.RawValue ?? "").Split(Groups.ValueDelimiter).SelectMany(key => LdapDirectory.SearchGroups(key, 0).Where(g => g.Key == key)).ToList();
            // On postback, each posted key is searched again and only a group whose key equals it
            // exactly is kept, so unmatched keys drop out before binding.
            Groups.DataBind();

            string level = Request.QueryString["level"];
            // The query level applies only on the first request, so on postback the posted
            // selection wins. An invalid level leaves the list's own value.
            if (!IsPostBack && ModerationLevel.IsValid(level))
                Moderation.SelectedValue = ModerationLevel.Parse(level);
            ModerationValue.Text = Moderation.SelectedValue.ToString();

            // The handlers are attached on every load, because event subscriptions don't survive a
            // postback.
            Fruits.ItemsDataBound += delegate { ItemsBound.Text += "ItemsDataBound raised for Fruits. "; };
            Nothing.ItemsDataBound += delegate { ItemsBound.Text += "ItemsDataBound raised for Nothing. "; };
            Fruits.DataSource = new List<string> { "Apple", "Pear" };
            Fruits.DataBind();
            // Nothing and NoFruit both bind an empty list, but only Nothing has an ItemsDataBound
            // handler. The page output therefore shows whether the event fires for an empty
            // source.
            Nothing.DataSource = NoFruit.DataSource = new List<string>();
            Nothing.DataBind();
            NoFruit.DataBind();

            // Create gives one way to set text on resource controls, labels and literals alike.
            TextControlHelper.Create(ResourceText).Text = "example_resourcecontrol";
            TextControlHelper.Create(Resource).Text = "example_resource";
            TextControlHelper.Create(Label).Text = "Text of a label";
            TextControlHelper.Create(Literal).Text = "Text of a literal";
            try
            {
                // Create is expected to reject a TextBox with an ArgumentException, and the page
                // shows that exception's message.
                TextControlHelper.Create(new TextBox());
            }
            catch (ArgumentException ex)
            {
                CreateError.Text = HttpUtility.HtmlEncode(ex.Message);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // This is read in PreRender so that selections made during load are included. The text
            // is HTML-encoded before display.
            SelectedTabs.Text = HttpUtility.HtmlEncode("Tab: " + Navigation.SelectedTab + "; tab 2: " + Navigation.SelectedTab2);
        }
    }
}
