using System.Windows.Forms;

using Bentley.UI;
using Bentley.UI.Controls;
using Bentley.UI.Drawing;
using Bentley.UI.Resources;
using Bentley.UI.Themes;
using Bentley.UI.Win32;

using Bentley.UI.Controls.WinForms;
using Bentley.UI.Mdi;
using SysDiag = System.Diagnostics;

namespace Bentley.Civil.UI.Controls
{
        /// <summary>
        /// Tool strip that reapplies its renderer after a system theme change so the custom look is
        /// kept.
        /// </summary>
        public class CivilToolBoxToolStrip : ToolBoxToolStrip
        {
            /// <summary>
            /// //Avoid tool strip from overriding custom renderer
            /// </summary>
            /// <param name="m"></param>
            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                base.WndProc(ref m);

                // The base handler runs first and may reset the renderer; it is replaced
                // afterwards, Civil renderer without visual styles, professional renderer with
                // them.
                if (m.Msg == 0x31A)
                {
                    if (!ToolStripManager.VisualStylesEnabled)
                        Renderer = CivilToolStripRenderer.SharedInstance;
                    else
                        Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;
                }
            }

            /// <summary>
            /// //Avoid tool strip from overriding custom renderer
            /// </summary>
            protected override void SetDefaultPropertyValues()
            {
                base.SetDefaultPropertyValues();
                // Only the no-visual-styles case is set here; otherwise the base default stays.
                if (!ToolStripManager.VisualStylesEnabled)
                    Renderer = CivilToolStripRenderer.SharedInstance;
            }

            /// <summary>
            /// Special renderer to avoid border over tool strip when styles are disabled in 'Classic look' mode. 
            /// </summary>
            private class CivilToolStripRenderer : ToolStripSystemRenderer
            {
                /// <summary>
                /// Empty on purpose: no border is drawn in classic look.
                /// </summary>
                protected override void OnRenderToolStripBorder(System.Windows.Forms.ToolStripRenderEventArgs e)
                {
                    //Override border rendering. 
                }

                // Shared instance of the system renderer
                private static CivilToolStripRenderer s_sharedInstance = null;

                /// <summary>
                /// Returns the shared instance of the ToolStripSystemRenderer.
                /// </summary>
                /// <value> Returns the shared instance of the ToolStripSystemRenderer.</value>
                new public static CivilToolStripRenderer SharedInstance
                {
                    get
                    {
                        // Lazily created; no locking, so calls from two threads at once may each
                        // create an instance.
                        if (s_sharedInstance == null)
                        {
                            s_sharedInstance = new CivilToolStripRenderer();
                        }

                        return s_sharedInstance;
                    }
                }
            }
        }
}
