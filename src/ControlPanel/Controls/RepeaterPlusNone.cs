using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	#region Events & Delegates
	internal class ItemsEventArgs : EventArgs
	{
		public ItemsEventArgs() : base() { }
	}
	#endregion

	public partial class RepeaterPlusNone : Repeater
	{
		private ItemsEventArgs _itemsEventArgs = new ItemsEventArgs();
		private ITemplate _noneTemplate = null;
		
		#region Template Props
		[DefaultValue(null),
		Browsable(false),
		PersistenceMode(PersistenceMode.InnerProperty),
		Description("Defines the ITemplate to be used when no items are defined in the datasource.")]
		public virtual ITemplate NoneTemplate
		{
			get { return _noneTemplate; }
			set
			{
				_noneTemplate = value;
			}
		}
		#endregion

		/// <summary>
		/// Show header/footer when there are no items?
		/// </summary>
		[DefaultValue(true)]
		public virtual bool ShowHeaderFooterOnNone
		{
			get
			{
				object setting = ViewState[ "ShowHeaderFooterOnNone" ];
				// Defaults to true when never set.
				return ( setting != null ) ? ( bool ) setting : true;
			}
			set
			{
				ViewState[ "ShowHeaderFooterOnNone" ] = value;
			}
		}
			
		protected override void OnDataBinding( EventArgs e )
		{
			base.OnDataBinding( e );
            // With no data source the child controls are cleared and rebuilt later, and nothing
            // else here runs.
            if (DataSource == null)
            {
                Controls.Clear();
                ChildControlsCreated = false;
                Page.RegisterRequiresControlState(this);		
                return;                
            }     
       
			// Only IList sources are inspected; any other enumerable skips the empty-list handling
			// below.
			var list = DataSource as System.Collections.IList;

			if( list != null )
			{
				if( list.Count > 0 )
				{
					OnItemsDataBound( _itemsEventArgs ); // Fire the items bound event
				}
				else
				{
					// On an empty list the header and footer go with the other child controls, and
					// one item takes their place.
					var ritem = new RepeaterItem( 0, ListItemType.Item );

					// NoneTemplate must be set to override the default behavior of what to do on no items available.
					if( this.NoneTemplate != null )
					{
						this.NoneTemplate.InstantiateIn( ritem );
					}
					else
					{
						// Create the inline template
						InstantiateIn(ritem);
					}

					// clear existing controls
					Controls.Clear();
					Controls.Add( ritem );
				}
			}
            Page.RegisterRequiresControlState(this);		
		}
		#region Event & Delegate

		public event RepeaterItemEventHandler NoneItemsDataBound
		{
			add { Events.AddHandler( "NoneItemsDataBound", value ); }
			remove { Events.RemoveHandler( "NoneItemsDataBound", value ); }
		}
		/// <summary>
		/// Raises NoneItemsDataBound to handlers registered under that key.
		/// </summary>
		protected virtual void OnNoneItemsDataBound( RepeaterItemEventArgs e )
		{
			var h = Events[ "NoneItemsDataBound" ] as RepeaterItemEventHandler;
			if( null != h ) h( this, e );
		}
		#endregion
	}
}
