/*
 * A drop-down whose typed SelectedValue converts the chosen item's string value to and from a
 * ModerationLevel.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.CodeDom.Compiler;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Valbeto.Evolution.Globalization;


namespace Valbeto.Evolution.ControlPanel.Controls
{
	public class ModerationLevelDropDownList : DropDownList
	{

		public Valbeto.Evolution.Components.ModerationLevel SelectedValue
		{
			get
			{
				// A value that fails IsValid yields the default ModerationLevel instead of
				// throwing.
				if( Valbeto.Evolution.Components.ModerationLevel.IsValid( this.SelectedItem.Value ) )
				{
					return Valbeto.Evolution.Components.ModerationLevel.Parse( this.SelectedItem.Value );
				}
				else
				{
					return default( Valbeto.Evolution.Components.ModerationLevel );
				}
			}
			set
			{
				// The selection is cleared first and the first item whose value equals
				// value.ToString() wins. If no item matches, nothing stays selected.
				this.SelectedIndex = -1;
				foreach( ListItem li in this.Items )
				{
					if( li.Value == value.ToString() )
					{
						li.Selected = true;
						return;
					}
				}
			}
		}
	}
}
