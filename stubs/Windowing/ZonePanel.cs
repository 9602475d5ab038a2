// Stand-in for the windowing/docking framework: a zone that shows one panel. Its panel hears when the zone becomes
// active or inactive through IFocusListener.
using System.Linq;
using System.Windows.Forms;

namespace Bentley.Windowing.Docking
{
    public class ZonePanel : Zone
    {
        protected ZonePanel (WindowManager manager, WindowContent windowContent) : base (manager)
        {
            WindowContent = windowContent;
        }

        public WindowContent WindowContent { get; private set; }

        public override void SetActiveStatus (bool active)
        {
            bool changed = active != IsActiveZone;
            base.SetActiveStatus (active);
            if (active && null != Parent)
            {
                foreach (ZonePanel sibling in Parent.Controls.OfType<ZonePanel> ())
                    sibling.WindowContent.Selected = sibling == this;
            }
            IFocusListener listener = WindowContent.Content as IFocusListener;
            if (changed && null != listener)
            {
                if (active)
                    listener.SetFocus ();
                else
                    listener.RemoveFocus ();
            }
        }

        /// <summary>
        /// The panel zone the container's active control lies in, the innermost one; else the one that holds the
        /// focus; null when there is none.
        /// </summary>
        public static ZonePanel FindContainersActiveContainerZonePanel (ContainerControl container)
        {
            ZonePanel found = container as ZonePanel;
            for (Control c = container.ActiveControl; null != c; c = (c as ContainerControl)?.ActiveControl)
            {
                if (c is ZonePanel)
                    found = (ZonePanel)c;
            }
            return found ?? Descendants (container).OfType<ZonePanel> ().FirstOrDefault (z => z.ContainsFocus);
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants (Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants (child))
                    yield return grandChild;
            }
        }
    }
}
