/*
 * Measures elapsed wall-clock time for nested sections of work through one lazily created
 * instance. LogStart pushes an open record onto a stack. LogEnd pops the most recent one, fills in
 * its duration and appends it to a finished list, so calls must pair in last-in, first-out order.
 * LogReport formats the finished list, and Reset empties it.
 */
using System;

namespace Bentley.Civil
{
    public class TimeLogger
    {
        public static TimeLogger Instance
        {
            get
            {
                // The instance is created on first access, with no locking.
                if (m_Instance == null)
                    m_Instance = new TimeLogger();

                return m_Instance; 
            }            
        }

        private TimeLogger() { }

        public void LogStart(string mess, int logKey)
        {
            TimeRecord rec;
            rec.Message = mess; 
            rec.StartTime = DateTime.Now;
            rec.Duration = new TimeSpan(0);
            rec.LogKey = logKey;

            m_LogStack.Push(rec);
        }

        public void LogEnd()
        {
            // Pops the newest open record, so an end without a matching start throws
            // InvalidOperationException from Stack.Pop; for example, the sequence LogStart(A),
            // LogStart(B), LogEnd, LogEnd closes B first, then A.
            TimeRecord rec = (TimeRecord)m_LogStack.Pop();
            rec.Duration = DateTime.Now.Subtract(rec.StartTime);
            m_OutputList.Add(rec);
        }

        public void Reset()
        {
            // Only finished records are cleared; sections still open on the stack survive and can
            // still be ended.
            m_OutputList.Clear();
        }
        
        public string LogReport
        {
            get
            {
                string res = "";
                foreach (TimeRecord rec in m_OutputList)
                {
                    // Each line holds the message, a colon, then the duration in milliseconds,
                    // e.g. "Load: 12.5", in the order the sections finished.
                    res = res + rec.Message + ": "; 
                    res = res + rec.Duration.TotalMilliseconds.ToString();
                    res += "\n";
                }

                return res; 
            }            
        }

        private struct TimeRecord
        {
            public string Message;
            public int LogKey;
            public DateTime StartTime;
            public TimeSpan Duration;
        };

        private System.Collections.Stack m_LogStack = new System.Collections.Stack();
        private System.Collections.ArrayList m_OutputList = new System.Collections.ArrayList();

        private static TimeLogger m_Instance = null;
        private static bool[] m_InterestArray = new bool[10];
    };

}
