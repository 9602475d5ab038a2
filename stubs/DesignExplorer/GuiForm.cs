// Stand-in for the design-explorer framework: a named form the form manager keeps, on its top-level window.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class GuiForm
    {
        public GuiForm (string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Bentley.MicroStation.WinForms.Adapter WinformsControl { get; set; }

        /// <summary>Docks the control's window into the form.</summary>
        public void AddControl (GuiControl control)
        {
            if (null == control || null == control.WinformsControl || null == WinformsControl)
                return;
            control.WinformsControl.Dock = DockStyle.Fill;
            WinformsControl.Controls.Add (control.WinformsControl);
        }

        /// <summary>Tiles the form's controls down its window in the order they are added: the newest fills the room
        /// below the others, which keep their own heights (a control docked to one side stays there).</summary>
        public void AddControl (Control control)
        {
            if (null == control || null == WinformsControl)
                return;
            if (DockStyle.None == control.Dock)
            {
                foreach (Control previous in WinformsControl.Controls)
                    if (DockStyle.Fill == previous.Dock)
                    {
                        previous.Dock = DockStyle.None; // back to its own size
                        previous.Dock = DockStyle.Top;
                    }
                control.Dock = DockStyle.Fill;
            }
            WinformsControl.Controls.Add (control);
            // Docking lays out the last child first: the newest goes in front, below those added before it.
            WinformsControl.Controls.SetChildIndex (control, 0);
        }

        public void RemoveAllControls ()
        {
            if (null != WinformsControl)
                WinformsControl.Controls.Clear ();
        }

        public void DoLayout ()
        {
            if (null != WinformsControl)
                WinformsControl.PerformLayout ();
        }

        /// <summary>Closes the form's window and forgets the form.</summary>
        public void Dispose ()
        {
            FormManager.Instance.RemoveForm (this);
            if (null != WinformsControl)
                WinformsControl.Dispose ();
            WinformsControl = null;
        }

        public void Show ()
        {
            if (null != WinformsControl && !WinformsControl.Visible)
                WinformsControl.Show ();
        }
    }
}
