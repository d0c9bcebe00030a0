/*
 * Restricts a control's children to LiteralControl instances. Both Add and AddAt check the child
 * before handing it to the base collection.
 */
using System;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls.Base
{
    /// <summary>
    /// A control collection that takes literal controls only.
    /// </summary>
    public class LiteralControlCollection : ControlCollection
    {
        public LiteralControlCollection(Control owner) : base(owner)
        {
        }

        public override void Add(Control child)
        {
            // A null child is not a LiteralControl either, so it also throws, and nothing is
            // added.
            if (!(child is LiteralControl))
                throw new ArgumentException("Only literal controls can be added.", "child");
            base.Add(child);
        }

        public override void AddAt(int index, Control child)
        {
            if (!(child is LiteralControl))
                throw new ArgumentException("Only literal controls can be added.", "child");
            base.AddAt(index, child);
        }
    }
}
