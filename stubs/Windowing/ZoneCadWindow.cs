// Stand-in for the windowing/docking framework: the CAD window, the centre of the host window. Its fill control
// marks the area left for the host's views; the framework asks it about docking, focus, auto-hide and owners.
using System;
using System.Windows.Forms;

namespace Bentley.Windowing.Docking
{
    public class ZoneCadWindow : ZoneCadBase
    {
        private Control m_fillControl;

        public ZoneCadWindow (WindowManager manager, string cadZoneExtraName) : base (manager, cadZoneExtraName, CadZoneLocation.Content)
        {
        }

        /// <summary>The control that fills the area no panel takes.</summary>
        public Control FillControl
        {
            get { return m_fillControl; }
            set
            {
                if (null != m_fillControl)
                    Controls.Remove (m_fillControl);
                m_fillControl = value;
                if (null != value)
                    Controls.Add (value);
            }
        }

        public virtual bool DesktopCompositionEnabled
        {
            get { return false; }
        }

        public virtual void NotifyChildDocking (Zone childZone, bool docking)
        {
        }

        public virtual void NotifyChildDocked (Zone childZone, bool docked)
        {
        }

        public virtual bool IsAutoHideAllowedToExpand ()
        {
            return true;
        }

        public virtual bool SetTopFormAsOwner (Form hostForm)
        {
            return false;
        }

        public virtual bool UnsetTopFormAsOwner (Form hostForm)
        {
            return false;
        }

        public virtual bool RemoveFocus (Zone zone)
        {
            return false;
        }

        public virtual ColorScheme GetColorScheme ()
        {
            return ColorScheme.Default;
        }
    }
}
