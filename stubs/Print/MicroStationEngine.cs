// Stand-in for the print API: the worker-engine base, a host process that a print worker drives.
namespace Bentley.Print
{
    public abstract class MicroStationEngine
    {
        private bool m_active;

        public virtual bool IsUsable
        {
            get { return m_active; }
        }

        protected virtual bool ConfigureMicroStationProcess()
        {
            return true;
        }

        protected virtual bool Activate()
        {
            m_active = ConfigureMicroStationProcess();
            return m_active;
        }

        protected virtual void TerminateMicroStation()
        {
            m_active = false;
        }
    }
}
