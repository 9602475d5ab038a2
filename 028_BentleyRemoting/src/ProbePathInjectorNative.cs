using System.Runtime.InteropServices;

namespace Bentley.Remoting
{
    /// <summary>
    /// Native side of a ProbePathInjector: the first 4 bytes belong to the native object, the
    /// GCHandle slot of the managed injector follows at +4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct ProbePathInjectorNative
    {
        [FieldOffset(4)]
        public int m_injector;
    }

    /// <summary>
    /// Native side of an injector living in another domain: the injector slot at +4, as in
    /// ProbePathInjectorNative, and the GCHandle slot of that domain at +8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal struct RemoteProbePathInjector
    {
        [FieldOffset(4)]
        public int m_injector;

        [FieldOffset(8)]
        public int m_domain;
    }
}
