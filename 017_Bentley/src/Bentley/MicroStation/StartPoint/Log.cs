using System;
using System.Diagnostics;
using Bentley.Logging;

namespace Bentley.MicroStation.StartPoint
{
	/// <summary>
	/// Log is a light weight wrapper for popular Bentley logging facility
	/// 
	/// </summary>
	public class Log
	{
		/// <summary>
		/// Constructor - only used by users of Logger to supply preferrred 
		/// namespace.
		/// </summary>
		/// <param name="namespaceString">Namespace used by this loger.
		/// </param>
		public Log(string namespaceString)
		{
			// The logger is static, so every Log instance and static call share the last one
			// created.
			Log.Initialize(namespaceString);
		}
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Log()
        {
            // The default constructor clears the shared logger, which stops log output for all
            // callers until Initialize runs again.
            m_logInstance = null;
        }

		/// <summary>
		/// Intializes Log with Bentley Logger
		/// </summary>
		/// <param name="namespaceString">namespace to be used for logging</param>
		static public void Initialize(string namespaceString)
		{
            m_logInstance = Bentley.ECSystem.Logging.LoggerManager.CreateLogger(namespaceString);
            // "Logging..." is written only when a logger was created. It still passes through the
            // console and popup switches.
            if (m_logInstance != null)
			    DisplayMessage("Logging...");
		}// Initialize
        /// <summary>
        /// Toggle Console Message-Display
        /// </summary>
        static public void DisplayConsoleMessages()
        {
            // Each call flips the setting, so calling twice restores it. By default only the
            // logger output is on.
            m_bDisplayConsoleMessages= !m_bDisplayConsoleMessages;
        }// DisplayConsole
        /// <summary>
        /// Toggle pop-up messages display.
        /// </summary>
        static public void DisplayPopupMessages()
        {
           m_bDisplayPopupMessages = !m_bDisplayPopupMessages;
        }// DisplayPopupMessages
         /// <summary>
        /// Toggle logging
        /// </summary>
        static public void DisplayLogMessages()
        {
            m_bDisplayLogMessages = !m_bDisplayLogMessages;
        }//DisplayLogMessages
        /// <summary>
        /// Call when entryering a function - write endtry message
        /// </summary>
        /// <param name="functionName">function name</param>
        static public void BeginFunction(string functionName)
        {
            string message = "Begin:  "+functionName;
            DisplayMessage(SEVERITY.SEVERITY_Trace, message);
        }
        /// <summary>
        /// Call before "return" statement in a function - write exit message
        /// </summary>
        /// <param name="functionName">function name</param>
        static public void EndFunction(string functionName)
        {
            string message = "End:    "+ functionName;
            DisplayMessage(SEVERITY.SEVERITY_Trace, message);
        }
        /// <summary>
        /// Displays messages with Errorlevel Trace
        /// </summary>
        /// <param name="message"></param>
        static public void DisplayMessage( string message)
        {
            if (m_bDisplayConsoleMessages)
                Console.WriteLine(message);


            // Messages go to the console, then to the popup, then to the logger, each controlled
            // by its own switch.
            if (m_bDisplayPopupMessages)
                StartPointMessageBox.Show(message);
            
            if (m_bDisplayLogMessages)
            {
               // With no logger the message is dropped without an error.
               if (m_logInstance != null)
                 m_logInstance.message(SEVERITY.SEVERITY_Trace, message);
            }
         }//DisplayMessage
        /// <summary>
        /// Displays message at specific ErrorLevel
        /// </summary>
        /// <param name="sev">Message ErrorLevel</param>
        /// <param name="message"></param>
        static public void DisplayMessage(SEVERITY sev, string message)
        {
             // This does the same as the trace overload, but passes the given severity through to
             // the logger.
             if (m_bDisplayConsoleMessages)
                Console.WriteLine(message);

            if (m_bDisplayPopupMessages)
                    StartPointMessageBox.Show(message);
            
            if (m_bDisplayLogMessages)
            {
             if (m_logInstance != null)
                    m_logInstance.message(sev, message);
            }
         }//DisplayMessage
         /// <summary>
        /// Log entry at Fatal ErrorLevel
        /// </summary>
        /// <param name="message"></param>
		static public  void Fatal(string message)
		{
		     DisplayMessage(SEVERITY.SEVERITY_Fatal, message);

		}//Fatal
        /// <summary>
        /// Log entry at Error ErrorLevel
        /// </summary>
        /// <param name="message"></param>
		static public void Error(string message)
		{
		     DisplayMessage(SEVERITY.SEVERITY_Error, message);

		}//Error
        /// <summary>
        /// Log entry at Warning ErrorLevel
        /// </summary>
        /// <param name="message"></param>
        static public void Warning(string message)
		{
		     DisplayMessage(SEVERITY.SEVERITY_Warning, message);

		}//Warning
        /// <summary>
        /// Log entry at Info ErrorLevel
        /// </summary>
        /// <param name="message"></param>
		static public void Info(string message)
		{
		     DisplayMessage(SEVERITY.SEVERITY_Info, message);

		}//Info
        /// <summary>
        /// Log entry at Debug ErrorLevel
        /// </summary>
        /// <param name="message"></param>
		static public void Debug(string message)
		{
		     DisplayMessage(SEVERITY.SEVERITY_Debug, message);

		}//Debug
        /// <summary>
        /// Log entry at Trace ErrorLevel
        /// </summary>
        /// <param name="message"></param>
		static public void Trace(string message)
		{
		     DisplayMessage(SEVERITY.SEVERITY_Trace, message);

		}//Trace       
      /// <summary>
        /// Bentley Logger instance 
        /// </summary>
		static public ILogger m_logInstance=null;
		private static bool m_bDisplayConsoleMessages = false;
        private static bool m_bDisplayPopupMessages = false;
        /// <summary>
        /// Logger output is the only channel on by default.
        /// </summary>
        private static bool m_bDisplayLogMessages = true; 
	}//Log
}//MicroStation.StartPoint
