using System;
using System.Web;
using System.Web.UI;

namespace Valbeto.Evolution.Controls
{
    /// <summary>
    /// Whether a control does something: not said (its default), yes, or no.
    /// </summary>
    public enum ConfigurationTriState
    {
        Unset,
        True,
        False
    }

    /// <summary>
    /// A control that wraps one content control: CreateDefaultContentControls builds it as the
    /// first child, and data binding builds it again (unless RecreateChildControlsOnDataBind is
    /// False) before BindDefaultContent binds it to the naming container's data item.
    /// </summary>
    public abstract class WrappedContentBase : Control, INamingContainer
    {
        protected Control WrappedControl
        {
            get
            {
                EnsureChildControls();
                return Controls.Count > 0 ? Controls[0] : null;
            }
        }

        protected HttpRequest Request
        {
            get { return Context.Request; }
        }

        protected virtual ConfigurationTriState RecreateChildControlsOnDataBind { get; set; }

        protected override void CreateChildControls()
        {
            CreateDefaultContentControls(this);
        }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            if (RecreateChildControlsOnDataBind != ConfigurationTriState.False)
                CreateDefaultContentControls(this);
            BindDefaultContent(this, NamingContainer as IDataItemContainer);
        }

        protected virtual void CreateDefaultContentControls(Control control)
        {
        }

        protected virtual void BindDefaultContent(Control control, IDataItemContainer dataItemContainer)
        {
        }
    }
}
