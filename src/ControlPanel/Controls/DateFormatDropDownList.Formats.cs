using System;
using System.Globalization;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public partial class DateFormatDropDownList
	{
		/// <summary>
		/// The long date pattern at the index (from 1) of the language, as the current time in
		/// that pattern; null past the last one.
		/// </summary>
		private ListItem CreateDateFormatListItem(int index, bool isKnownLanguage)
		{
			string[] patterns = CultureInfo.GetCultureInfo(isKnownLanguage ? Language : PublicApi.Globalization.DefaultLanguage).DateTimeFormat.GetAllDateTimePatterns('D');
			if (index > patterns.Length)
				return null;

			DateTime now = PublicApi.TimeZones.ConvertTime(DateTime.UtcNow, TimeZoneInfo.Utc, PublicApi.TimeZones.GetTimeZone(UserRequestState.GetInstance().TimeZoneId));
			return new ListItem(now.ToString(patterns[index - 1]), patterns[index - 1]);
		}

		/// <summary>
		/// The selection of the list's own items, which the base list does not see.
		/// </summary>
		public override int SelectedIndex
		{
			get
			{
				for (int i = 0; i < Items.Count; i++)
					if (Items[i].Selected)
						return i;
				return -1;
			}
			set
			{
				for (int i = 0; i < Items.Count; i++)
					Items[i].Selected = i == value;
			}
		}

		public string SelectedFormat
		{
			get { return SelectedIndex == -1 ? null : Items[SelectedIndex].Value; }
			set { SelectedIndex = Items.IndexOf(Items.FindByValue(value ?? string.Empty)); }
		}
	}

	/// <summary>
	/// The time patterns of the default language, each shown as the current time in it.
	/// </summary>
	public class TimeFormatDropDownList : DropDownList
	{
		protected override void OnInit(EventArgs e)
		{
			DateTime now = PublicApi.TimeZones.ConvertTime(DateTime.UtcNow, TimeZoneInfo.Utc, PublicApi.TimeZones.GetTimeZone(UserRequestState.GetInstance().TimeZoneId));
			foreach (string pattern in CultureInfo.GetCultureInfo(PublicApi.Globalization.DefaultLanguage).DateTimeFormat.GetAllDateTimePatterns('t'))
				Items.Add(new ListItem(now.ToString(pattern), pattern));
			base.OnInit(e);
		}

		public string SelectedFormat
		{
			get { return SelectedValue; }
			set { Utility.SetSelectedValue(this, value); }
		}
	}
}
