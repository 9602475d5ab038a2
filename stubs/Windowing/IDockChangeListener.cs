// Stand-in for the windowing/docking framework: a panel's content that hears when it docks, undocks or closes.
using System.ComponentModel;
using System.Windows.Forms;

namespace Bentley.Windowing
{
    public interface IDockChangeListener
    {
        void OnDocking (Control newParent, DockStyle where);

        void OnDocked (Control newParent, DockStyle where);

        void OnUndocking (Control newParent);

        void OnUndocked (Control newParent);

        void OnParentClosing (CancelEventArgs e);
    }
}
