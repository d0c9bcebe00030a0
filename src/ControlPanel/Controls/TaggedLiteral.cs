/*
 * Renders its own Text property instead of a resource string, and exposes itself through IText.
 */
using System.ComponentModel;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public class TaggedLiteral : ResourceControl, IText
	{
		protected override string GetText
		{
			// The Text getter already returns an empty string when unset, so this null check
			// matters only when a subclass's Text returns null.
			get { return this.Text != null ? this.Text : string.Empty; }
		}

        public Control Control
        {
            get { return this; }
        }

		/// <summary>
		/// Gets or sets the content of the tag.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		PersistenceMode(PersistenceMode.InnerProperty),
		Description("Gets or sets the name of the resource to display.")]
		virtual public string Text
		{
			get
			{
				return ((this.ViewState["Text"] == null) ? string.Empty : (string)this.ViewState["Text"]);
			}

			set
			{
				this.ViewState["Text"] = value;
			}
		}
	}
}
