/*
 * Radio list for a yes/no choice in which the second item means yes and the first means no. Value
 * adds a null state for "no selection" on top of the boolean SelectedValue.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public class YesNoRadioButtonList : RadioButtonList
	{
		public string YesResourceName
		{
			get
			{
				return (string) ViewState[ "YesResourceName" ];
			}
			set
			{
				ViewState[ "YesResourceName" ] = value;
			}
		}

		public string NoResourceName
		{
			get
			{
				return (string) ViewState[ "NoResourceName" ];
			}
			set
			{
				ViewState[ "NoResourceName" ] = value;
			}
		}

		/// <summary>
		/// Null when nothing is selected; setting null clears the selection.
		/// </summary>
		public bool? Value
		{
			get { return this.SelectedItem == null ? (bool?)null : this.SelectedValue; }
			set
			{
				if (value == null)
					this.ClearSelection();
				else
					this.SelectedValue = value.Value;
			}
		}

		public bool SelectedValue
		{
			get
			{
				// True only when the selected item's value equals the second item's value,
				// ignoring case. The getter needs at least two items and an existing selection.
				return string.Equals(this.Items[1].Value, this.SelectedItem.Value, StringComparison.OrdinalIgnoreCase);
			}
			set
			{
				foreach (ListItem li in this.Items)
				{
					li.Selected = false;
				}

				// True selects the first item whose value equals the second item's value; false
				// always selects the first item.
				if (value == true)
				{
					foreach (ListItem li in this.Items)
					{
						if (string.Equals(this.Items[1].Value, li.Value, StringComparison.OrdinalIgnoreCase))
						{
							li.Selected = value;
							break;
						}
					}
				}
				else
				{
					this.Items[0].Selected = true;
				}
			}
		}
	}
}
