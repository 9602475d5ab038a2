// Stand-in for the UI control library: a control that can ask its parent (a group panel) to resize to fit it.
using System.Drawing;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public interface IResizableParent
    {
        bool AllowParentResize { get; }
        Size MaximumPossibleSize { get; }
        void OnParentResizeRequested (Size requestedClientSize);
    }
}
