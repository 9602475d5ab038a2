// Stand-in for the framework's general library: named timers kept together and reported as lines.
using System.Collections.Generic;
using System.Globalization;

namespace Bentley.Diagnostics
{
    public class TimerManager
    {
        public delegate void ReportCallback (string reportString);

        private static readonly TimerManager s_global = new TimerManager ();
        private readonly List<string> m_columnHeaders = new List<string> ();
        private readonly List<NamedTimer> m_timers = new List<NamedTimer> ();

        public static TimerManager Global
        {
            get { return s_global; }
        }

        public void AddColumnHeaders (string columnHeader)
        {
            m_columnHeaders.Add (columnHeader);
        }

        public void Add (NamedTimer timer)
        {
            m_timers.Add (timer);
        }

        /// <summary>The column headers, then one line per timer: its name and elapsed seconds.</summary>
        public void ReportAll (ReportCallback reportCallback)
        {
            foreach (string header in m_columnHeaders)
                reportCallback (header);
            foreach (NamedTimer timer in m_timers)
                reportCallback (timer.Name + "\t" + timer.ElapsedSeconds.ToString (CultureInfo.InvariantCulture));
        }

        public void Clear ()
        {
            m_columnHeaders.Clear ();
            m_timers.Clear ();
        }
    }
}
