// Stand-in for the UI control library: the shared professional renderer of its tool strips.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class BentleyToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        private static BentleyToolStripProfessionalRenderer s_sharedInstance;

        public static BentleyToolStripProfessionalRenderer SharedInstance
        {
            get
            {
                if (null == s_sharedInstance)
                    s_sharedInstance = new BentleyToolStripProfessionalRenderer ();
                return s_sharedInstance;
            }
        }
    }
}
