// Stand-in for the UI control library: makes a form's window: a plain host window (adapter) without tool bar or menu.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class TopLevelFormCreator : ITopLevelFormCreator
    {
        public Form CreateTopLevelForm (GuiForm formIn)
        {
            Bentley.MicroStation.WinForms.Adapter window = new Bentley.MicroStation.WinForms.Adapter ();
            window.Text = formIn.Name;
            return window;
        }

        public ToolBar GetToolBarForTopLevelForm (GuiForm formIn)
        {
            return null;
        }

        public MainMenu GetMainMenuForTopLevelForm (GuiForm formIn)
        {
            return null;
        }
    }
}
