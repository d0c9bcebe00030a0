using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Valbeto.Evolution.Controls
{
    /// <summary>
    /// A form built from property controls: AddPropertyControls adds them, AttachChildControls
    /// takes the controls they hold by their ids.
    /// </summary>
    public class WrappedFormBase : Control, INamingContainer
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        readonly PlaceHolder footerContent = new PlaceHolder { Visible = false };

        public virtual object DataSource { get; set; }

        protected object GetPropertyValue(string name, object defaultValue)
        {
            object value;
            return properties.TryGetValue(name, out value) ? value : defaultValue;
        }

        protected void SetPropertyValue(string name, object value)
        {
            properties[name] = value;
        }

        protected ResourcesPropertyValue ResourcesProperty { get; } = new ResourcesPropertyValue();

        protected string SaveAsWhatPropertyName { get; set; }

        protected Control FooterContent { get { return footerContent; } }

        /// <summary>
        /// The control that the property control of the id holds.
        /// </summary>
        protected Control GetControlById(string id)
        {
            var property = FindControl(id) as PropertyControl;
            return property == null ? null : property.Control;
        }

        protected override void CreateChildControls()
        {
            AddPropertyControls();
            Controls.Add(footerContent);
            AttachChildControls();
        }

        protected override void OnLoad(EventArgs e)
        {
            EnsureChildControls();
            base.OnLoad(e);
        }

        protected virtual void AddPropertyControls()
        {
        }

        protected virtual void AttachChildControls()
        {
        }
    }

    public class ResourcesPropertyValue
    {
        public Dictionary<string, object> ResourceItems { get; } = new Dictionary<string, object>();
    }

    /// <summary>
    /// A control whose data items the success actions get.
    /// </summary>
    public interface IDataItemsContainer
    {
        object[] DataItems { get; }
    }

    public interface IButton
    {
        string CommandArgument { get; set; }
        event EventHandler Click;
    }

    /// <summary>
    /// What a form does after it is processed successfully, each with the form's data items.
    /// </summary>
    public class Actions : List<Action<object[]>>
    {
        public void Execute(IDataItemsContainer container)
        {
            object[] dataItems = container.DataItems;
            ForEach(action => action(dataItems));
        }
    }

    /// <summary>
    /// A property control of a form: it holds one control, its first child.
    /// </summary>
    public class PropertyControl : Control, INamingContainer
    {
        public PropertyControl(Control control)
        {
            Controls.Add(control);
        }

        public Control Control { get { return Controls[0]; } }
    }

    public class EditorProperty : PropertyControl
    {
        public EditorProperty() : base(new Editor { ID = "Editor" })
        {
        }

        public bool IsRequired { get; set; }
        public string PropertyName { get; set; }
        public string OverrideCompatabilityKey { get; set; }
        public string DataProperty { get; set; }

        protected override void OnInit(EventArgs e)
        {
            if (IsRequired)
                Controls.Add(new RequiredFieldValidator { ControlToValidate = "Editor", Text = "*", Display = ValidatorDisplay.Dynamic });
            base.OnInit(e);
        }

        /// <summary>
        /// The label, then the editor and its check.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<label for=\"{0}\">{1}</label> ", Control.ClientID, OverrideCompatabilityKey);
            base.Render(writer);
        }
    }

    public class SubmitButtonListProperty : PropertyControl
    {
        public SubmitButtonListProperty() : base(new SubmitButton { ID = "Button", Text = "Submit" })
        {
        }
    }

    public class SubmitButton : Button, IButton
    {
    }

    public class LiteralProperty : PropertyControl
    {
        public LiteralProperty() : base(new Literal())
        {
        }
    }
}
