using System.Windows.Forms.Design;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>Designer of the NavigationButton: its size follows its style, so only moving is offered.</summary>
    public class NavigationButtonDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get { return SelectionRules.Moveable | SelectionRules.Visible; }
        }
    }
}
