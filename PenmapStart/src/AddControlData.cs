/*
 * Bundles a parent control and the child to add to it into one object.
 */
using System.Windows.Forms;

namespace PenmapStart
{
    public class AddControlData
    {
        public Control Parent;
        public Control Child;

        public AddControlData(Control parent, Control child)
        {
            Parent = parent;
            Child = child;
        }
    }
}
