// Stand-in for the design-explorer framework: what builds the top-level window of a form the form manager makes.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public interface ITopLevelFormCreator
    {
        Form CreateTopLevelForm (GuiForm formIn);
        ToolBar GetToolBarForTopLevelForm (GuiForm formIn);
        MainMenu GetMainMenuForTopLevelForm (GuiForm formIn);
    }
}
