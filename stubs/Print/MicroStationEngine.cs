// Stand-in for the print API: the worker-engine base, a host process that a print worker drives.
using System;
using System.Diagnostics;

namespace Bentley.Print
{
    public abstract class MicroStationEngine
    {
        private readonly Process m_process = new Process();
        private bool m_active;

        public MicroStationEngineOptions RequiredOptions { get; set; } = new MicroStationEngineOptions();

        /// <summary>The host process the engine starts; subclasses set its file name and arguments.</summary>
        protected Process MicroStationProcess
        {
            get { return m_process; }
        }

        public bool IsActive
        {
            get { return m_active; }
        }

        public virtual bool IsUsable
        {
            get { return m_active; }
        }

        public event UserMessageDelegate OnUserMessage;

        protected void AddEnvironmentVariable(string name, string value)
        {
            m_process.StartInfo.EnvironmentVariables[name] = value;
        }

        protected void InvokeUserMessageEvent(IUserMessage userMessage)
        {
            UserMessageDelegate handler = OnUserMessage;
            if (handler != null)
                handler(userMessage);
        }

        /// <summary>How many tasks the host process has done since it started.</summary>
        public int NumTasksCompleted { get; private set; }

        public void IncrementNumTasksCompleted()
        {
            NumTasksCompleted++;
        }

        protected virtual bool ConfigureMicroStationProcess()
        {
            m_process.StartInfo.UseShellExecute = false;
            return true;
        }

        /// <summary>Configures and starts the host process.</summary>
        protected virtual bool Activate()
        {
            if (m_active)
                return true;
            if (!ConfigureMicroStationProcess())
                return false;
            m_active = m_process.Start();
            // Readiness: the worker's service address (net.tcp) accepts connections, or the process ends.
            string address = m_process.StartInfo.EnvironmentVariables["PrintServerServiceAddress"];
            Uri uri;
            if (m_active && Uri.TryCreate(address, UriKind.Absolute, out uri) && uri.Scheme == "net.tcp")
                for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end && !m_process.HasExited; System.Threading.Thread.Sleep(200))
                    try { new System.Net.Sockets.TcpClient(uri.Host, uri.Port).Close(); break; }
                    catch (System.Net.Sockets.SocketException) { }
            return m_active;
        }

        protected virtual void TerminateMicroStation()
        {
            if (m_active && !m_process.HasExited)
                m_process.Kill();
            m_active = false;
        }
    }
}
