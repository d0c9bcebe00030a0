/*
 * Offers date format choices. The list is built on the first access to Items from the commonly
 * used patterns for the chosen language, and each pattern is shown as the current time in the
 * user's time zone. Extra items from CreateDateFormatListItem are appended after the patterns.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Valbeto.Evolution.Globalization;
using Valbeto.Evolution.Extensibility.Version1;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public partial class DateFormatDropDownList
		: DropDownList
	{

		public string Language
		{
			get
			{
				return (string) ViewState[ "Language" ];
			}
			set
			{
				ViewState[ "Language" ] = value;
			}
		}

		// We need to get around DropDownList's ListItemCollection implementation
		private ListItemCollection _items;
		public override ListItemCollection Items
		{
			get
			{
				// The list is built only once per instance, so setting Language after the first
				// access does not rebuild it.
				if( _items == null )
				{
					_items = new ListItemCollection();
					_items.Clear();

					// A language not found in LanguageCollection (compared case-insensitively)
					// falls back to the default language.
					var isKnownLanguage = LanguageCollection.Instance.Any(l => string.Equals(l.Name, Language, StringComparison.OrdinalIgnoreCase));

				    foreach (var pattern in PublicApi.Globalization.GetCommonlyUsedDateFormatPatterns(isKnownLanguage ? Language : PublicApi.Globalization.DefaultLanguage))
				    {
				        // The item text is a sample date and the value is the pattern itself;
				        // pattern "yyyy-MM-dd" shows today's date in that form.
				        _items.Add(new ListItem(PublicApi.TimeZones.ConvertTime(DateTime.UtcNow, TimeZoneInfo.Utc, PublicApi.TimeZones.GetTimeZone(UserRequestState.GetInstance().TimeZoneId)).ToString(pattern), pattern));
				    }

				    ListItem li;

					string lastSeparator = "";
					int index = 1;
					// Indices start at 1 and the loop stops at the first null. An item is skipped
					// when its text equals the previous item added in this loop, so texts "A",
					// "A", "B" add "A" then "B".
					while ((li = this.CreateDateFormatListItem(index++, isKnownLanguage)) != null)
					{
						if (li.Text != lastSeparator)
						{
							_items.Add( li );
							lastSeparator = li.Text;
						}
					}
				}

				return _items;
			}
		}
	}
}
