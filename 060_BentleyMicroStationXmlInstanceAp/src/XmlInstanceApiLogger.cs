/*
 * Holds one logger named "XmlInstanceSdk", created on first use of the class and shared by every
 * caller through Log.
 */
using Bentley.ECSystem.Logging;
using Bentley.Logging;

namespace Bentley.MicroStation.XmlInstanceApi
    {
    public class XmlInstanceApiLogger
        {
        private static ILogger s_log = LoggerManager.CreateLogger("XmlInstanceSdk");

        public static ILogger Log
            {
            get
                {
                return s_log;
                }
            }
        }
    }
