/*
 * An abstract control that writes text supplied by a subclass, wrapped in an HTML tag only when
 * Tag is set to something other than Unknown.
 */
using System.ComponentModel;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public abstract class TaggedControl : Control
	{
		public string Name;

		#region Properties

		/// <summary>
		/// Gets or sets the Tag of the resource to display.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue(HtmlTextWriterTag.Unknown),
		Description("Gets or sets the Tag of the resource to display.")]
		virtual public HtmlTextWriterTag Tag
		{
			get
			{
				// Unknown, the default, means the text is written with no surrounding element.
				return ((this.ViewState["Tag"] == null) ? HtmlTextWriterTag.Unknown : (HtmlTextWriterTag)this.ViewState["Tag"]);
			}

			set
			{
				this.ViewState["Tag"] = value;
			}
		}

		#endregion //Properties

		#region Methods

		protected override ControlCollection CreateControlCollection()
		{
			return new ControlCollection(this);
		}

        protected override void Render(HtmlTextWriter writer)
        {
            if (Tag != HtmlTextWriterTag.Unknown)
            {
                writer.RenderBeginTag(this.Tag);
            }
            // The text is written raw, not encoded. Example: Tag = Span and the text Hi give
            // <span>Hi</span>.
            writer.Write(GetText);
            if (Tag != HtmlTextWriterTag.Unknown)
            {
                writer.RenderEndTag();
            }
        }
        protected abstract string GetText { get; }
		#endregion
	}
}
