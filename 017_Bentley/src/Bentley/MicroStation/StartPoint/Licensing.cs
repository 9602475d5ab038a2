using System;
using Bentley.MicroStation;
using System.Timers;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Holds the licence timeout state. TimeOut has the System.Timers Elapsed handler signature, so
    /// a timer can call it directly.
    /// </summary>
    partial class Licensing
    {
        /// <summary>
        /// Start point license check out.
        /// </summary>
        /// <example>TimeOut(null, null);</example>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">An ElapsedEventArgs that contains the event data.</param>
        static void TimeOut(Object source, ElapsedEventArgs e)
        {
            // The flag is set before the command is queued, so anything the queued command runs
            // already sees IsTimeOut as true.
            m_bIsTimeOut = true;    // change state
           // The command is queued to the current task rather than handled here. A System.Timers
           // callback runs on a pool thread unless the timer has a synchronizing object.
           MicroStationDLLInterop.mdlDialog_cmdNumberQueue(
                0, -939524096, MicroStationDLLInterop.mdlSystem_getCurrTaskID(), 0);
        }

        /// <summary>
        /// Get a string corresponding to the return value of MdlSystem.CheckIfSaveAllowedEx.
        /// </summary>
        /// <param name="lstatus">The corresponding value returned by MdlSystem.CheckIfSaveAllowedEx.</param>
        /// <returns>A string corresponding to the return value of MdlSystem.CheckIfSaveAllowedEx.</returns>
        static String licStatusToString(int lstatus)
        {
            string status;
            // Any code not listed, including 0, gives the unknown text rather than throwing.
            switch (lstatus)
            {
                case -1:
                    status = "LICENSE-ERROR";
                    break;
                case 101:
                    status = "LICENSE-OK";
                    break;
                case 102:
                    status = "LICENSE-OFFLINE (30 day mode)";
                    break;
                case 103:
                    status = "LICENSE-CRIPPLED (Demo mode)";
                    break;
                case 104:
                    status = "LICENSE-TRIAL";
                    break;
                case 105:
                    status = "LICENSE-EXPIRED";
                    break;
                default:
                    status = "LICENSE-UNKNOWN code";
                    break;
            }
            return status;
        }

        /// <summary>
        /// Nothing in this class sets the flag back to false, so once a timeout happens it lasts
        /// for the rest of the session.
        /// </summary>
        static bool m_bIsTimeOut = false;
        public static bool IsTimeOut { get { return m_bIsTimeOut; } }
    } // class Licensing
}
