using System;
using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Wikis.Internal.Wiki;

namespace Valbeto.Evolution.Web.LegacyControls
{
	public partial class CreateEditPageCommentForm
	{
		/// <summary>
		/// Keeps the client ids of the editor and the submit button for the page's scripts.
		/// </summary>
		private void ConfigureEditor()
		{
			this.BodyEditorId = this.BodyEditor.ClientID;
			this.SubmitButtonId = ( ( System.Web.UI.Control ) this.SubmitButton ).ClientID;
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			this.SubmitButton.Click += new EventHandler( SubmitButton_Click );
		}

		/// <summary>
		/// Checks access to the page's wiki, saves the comment, then runs the success actions.
		/// </summary>
		private void SubmitButton_Click( object sender, EventArgs e )
		{
			if( !this.Page.IsValid )
				return;

			var page = this.WikiPage;
			Wiki wiki = page == null ? null : DataStore.Load<List<Wiki>>( "Wikis" ).FirstOrDefault( w => w.Pages.Any( p => p.Id == page.Id ) );
			var pageComment = this.PopulatePageComment();

			this.AccessCheck( wiki, pageComment.User, page, pageComment );
			this.SavePageComment( pageComment );

			if( this.SuccessActions != null )
				this.SuccessActions.Execute( this );
		}
	}
}
