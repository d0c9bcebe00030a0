using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public partial class RepeaterPlusNone
	{
		/// <summary>
		/// Raised when the data source has items.
		/// </summary>
		public event EventHandler ItemsDataBound
		{
			add { Events.AddHandler( "ItemsDataBound", value ); }
			remove { Events.RemoveHandler( "ItemsDataBound", value ); }
		}

		private void OnItemsDataBound( ItemsEventArgs e )
		{
			var h = Events[ "ItemsDataBound" ] as EventHandler;
			if( null != h ) h( this, e );
		}

		/// <summary>
		/// The inline template: the "no records" text.
		/// </summary>
		private void InstantiateIn( RepeaterItem item )
		{
			item.Controls.Add( new LiteralControl( ResourceManager.GetString( "repeater_none" ) ) );
		}
	}
}
