// Stand-in for the framework's general library: a stopwatch with a name, for timing log lines.
using System.Diagnostics;

namespace Bentley.Diagnostics
{
    public class NamedTimer
    {
        private readonly Stopwatch m_watch = new Stopwatch ();

        /// <summary>The header of a timer report's columns: name and number of timings.</summary>
        public const string ColumnHeaderNumberOfTimings = "Name\tTimings";

        public NamedTimer (string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void Start ()
        {
            m_watch.Start ();
        }

        public void Stop ()
        {
            m_watch.Stop ();
        }

        public double ElapsedSeconds
        {
            get { return m_watch.Elapsed.TotalSeconds; }
        }
    }
}
