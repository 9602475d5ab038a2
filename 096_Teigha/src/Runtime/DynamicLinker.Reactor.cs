namespace Teigha.Runtime
{
  public sealed partial class DynamicLinker
  {
    /// <summary>
    /// Subscribes the native reactor (made on the first subscription) to the linker's event eventId.
    /// </summary>
    private unsafe void addEvent(int eventId)
    {
      if (m_reactor == null)
        m_reactor = NativeMethods.OdMgDynamicLinkerReactor_attach(GetImpObj());
      NativeMethods.OdMgDynamicLinkerReactor_addEvent(m_reactor, eventId);
    }

    private unsafe void removeEvent(int eventId)
    {
      if (m_reactor != null)
        NativeMethods.OdMgDynamicLinkerReactor_removeEvent(m_reactor, eventId);
    }
  }
}
