using Bentley.Interop.MicroStationDGN;

namespace CPAppConfig
{
    /// <summary>
    /// Registered with the host (AppCfg.MSIdleHandler); each time the host goes idle it raises
    /// Idle, which the graphic views use to render.
    /// </summary>
    public class IdleEventHandler : IEnterIdleEvent
    {
        public delegate void IdleEvent();

        public event IdleEvent Idle;

        public void EnterIdle(int reserved)
        {
            if (this.Idle != null)
                this.Idle();
        }
    }
}
