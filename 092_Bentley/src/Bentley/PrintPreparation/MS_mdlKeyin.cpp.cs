/*
 * Routes keyin commands to Module1 calls. Some handlers pass the keyin text through
 * GetMbcsUnparsed first, some pass null, and the toolbox pair opens or closes the dialog with id
 * 10000 depending on whether mdlDialog_find already locates it. Many handlers in the remaining
 * task regions return without doing anything. Each handler takes the unparsed keyin string and
 * returns nothing, so a failure inside a Module1 call is not reported back to the keyin.
 */
using System.Windows.Forms;
using Bentley.Logging;

namespace Bentley.PrintPreparation
{
    //****************************************************************************
    // KeyinCommands class. Contains static methods for the keyin handler.
    /// <summary>
    /// This class provides all of the keyin processing.
    /// </summary>
    //****************************************************************************
   
    public partial class KeyinCommands
    {
#region Global
        public unsafe static void WriteXmlConfig (string unparsed)
            {
            // The keyin text is handed to GetMbcsUnparsed, and MdlWriteXmlConfig receives that
            // result, not the managed string itself.
            Module1.MdlWriteXmlConfig(GetMbcsUnparsed(unparsed));

            return;
            }
#endregion

#region TOOLS Task

        public static void ToolboxRunWizard(string unparsed)
            {
            return;
            }

        public static void ToolboxRefresh(string unparsed)
            {
            return;
            }

        // Hide the toolbox.
        public unsafe static void ToolboxHide(string unparsed)
            {        
            // Hide the toolbox.
            guidialog* item = Module1.mdlDialog_find(10000, 0);
            // mdlDialog_find returns null when the dialog is not open, and closing is only queued
            // for a found dialog, so hiding a toolbox that is already hidden does nothing.
            if (item != null)
                {
                Module1.mdlDialog_closeCommandQueue(item);
                }
            }


        // Force the toolbox to appear.
        public unsafe static void ToolboxShow(string unparsed)
            {
            // If not there, Show the toolbox.
            if (Module1.mdlDialog_find(10000, 0) == null)
                {
                // Opening only after a failed find keeps a second toolbox from being opened while
                // one is already showing.
                Module1.mdlDialog_open(0u, 10000);
                }
            }

        public static void ToolboxToggle(string unparsed)
            {
            return;
            
            }
#endregion

#region MS_TRACE Task

        public static void TraceOn(string unparsed)
            {
            return;
            }

        public static void TraceOff(string unparsed)
            {
            return;
            }

        public static void TraceToggle(string unparsed)
            {
            return;
            }
#endregion

#region CMD_BCH Task

        public unsafe static void EditorEndGroup(string unparsed)
            {
            // The keyin text is ignored here, and MdlEndGroup always receives null.
            Module1.MdlEndGroup(null);
            return;
            }
#endregion

#region CMD_FMS Task

        public unsafe static void EditorRemapKeys(string unparsed)
            {
            // As with EditorEndGroup, the keyin text is dropped and null is passed.
            Module1.MdlEditorRemapKeys(null);
            return;
            }
#endregion

#region CMD_EDT Task
        public unsafe static void EditorArrow(string unparsed)
            {
            // Unlike the two handlers above, this one forwards the keyin text, after passing it
            // through GetMbcsUnparsed.
            Module1.MdlEditorArrow(GetMbcsUnparsed(unparsed));
            return;
            }

        public static void EditorImage(string unparsed)
            {
            return;
            }

        public static void EditorProperties(string unparsed)
            {
            return;
            }

        public static void EditorInfo(string unparsed)
            {
            return;
            }
#endregion



#region PM_ADMIN Task

        public static void WorkflowProcessNext(string unparsed)
            {
            return;
            }
#endregion

#region TIF Task only

        public static void ViewportCursor(string unparsed)
            {
            return;
            }

        public static void ViewportView(string unparsed)
            {
            return;
            }

        public static void ViewportRange(string unparsed)
            {
            return;
            }

        public static void ViewportTile(string unparsed)
            {
            return;
            }

        public static void Detail(string unparsed)
            {
            return;
            }

#endregion
        }
}
