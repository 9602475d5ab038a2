/*
 * Entry points for MicroStation key-in commands; each static method receives the unparsed text
 * typed after the key-in. Most hand that text unchanged to the matching static method on
 * StartPointUstationHooks. The three display commands, the workspace command and the integration
 * toggle ignore it.
 */
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Bentley.StartPoint.DataModel;

namespace Bentley.MicroStation.StartPoint
{
    public class Keyins
    {

        /// <summary>
        /// Shows the console messages held by Log; the argument is ignored, as in the other two
        /// display commands.
        /// </summary>
        public static void DisplayConsole(string unparsed)
        {
            Log.DisplayConsoleMessages();
        }

        public static void DisplayPopups(string unparsed)
        {
            Log.DisplayPopupMessages();
        }

        public static void DisplayLog(string unparsed)
        {
            Log.DisplayLogMessages();
        }

        /// <summary>
        /// Like the commands below it, passes the raw argument text through without parsing,
        /// leaving its interpretation to StartPointUstationHooks.
        /// </summary>
        public static void SessionFileManager(string unparsed)
        {
            StartPointUstationHooks.SessionFileManager(unparsed);
        }

        public static void Login(string unparsed)
        {
            StartPointUstationHooks.Login(unparsed);
        }

        public static void WorkflowStart(string unparsed)
        {
            StartPointUstationHooks.WorkflowStart(unparsed);
        }

        public static void WorkflowTasks(string unparsed)
        {
            StartPointUstationHooks.WorkflowTasks(unparsed);
        }

        public static void WorkflowModify(string unparsed)
        {
            StartPointUstationHooks.WorkflowModify(unparsed);
        }

        public static void WorkflowStatus(string unparsed)
        {
            StartPointUstationHooks.WorkflowStatus(unparsed);
        }

        public static void Purge(string unparsed)
        {
            StartPointUstationHooks.Purge(unparsed);
        }

        public static void WorkspaceSet(string unparsed)
        {
            // A new hooks instance is created on each call because WorkspaceDialog is called on an
            // instance; nothing is kept here between calls.
            StartPointUstationHooks spUshooks = new StartPointUstationHooks();
            spUshooks.WorkspaceDialog();
        }

        public static void Integration(string unparsed)
        {
            MSSession.ToggleIntegratedMode();
        }

        public static void Help(string unparsed)
        {
            StartPointUstationHooks.Help( unparsed);
        }

        public static void Properties(string unparsed)
        {
            StartPointUstationHooks.Properties(unparsed);
        }

        public static void TestWorkerMode(string unparsed)
        {
            StartPointUstationHooks.TestWorkerMode(unparsed);
        }
    }
}
