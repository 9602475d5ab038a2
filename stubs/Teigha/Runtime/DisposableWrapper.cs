// Stand-in for the DWG library: the base of every managed wrapper of a native object. It holds the native pointer and
// whether disposing frees it; two wrappers are equal when they hold the same native pointer.
using System;

namespace Teigha.Runtime
{
    public abstract class DisposableWrapper : IDisposable
    {
        private IntPtr m_imp;
        private bool m_autoDelete;

        protected DisposableWrapper() { }

        protected DisposableWrapper(IntPtr unmanagedPointer, bool autoDelete)
        {
            m_imp = unmanagedPointer;
            m_autoDelete = autoDelete;
        }

        ~DisposableWrapper() { Dispose(false); }

        public IntPtr UnmanagedObject { get { return m_imp; } }

        public bool AutoDelete { get { return m_autoDelete; } protected set { m_autoDelete = value; } }

        public bool IsDisposed { get { return m_imp == IntPtr.Zero; } }

        /// <summary>Takes over a native object (for a wrapper made before its object).</summary>
        protected internal void Attach(IntPtr unmanagedPointer, bool autoDelete)
        {
            m_imp = unmanagedPointer;
            m_autoDelete = autoDelete;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_imp != IntPtr.Zero && m_autoDelete)
                DeleteUnmanagedObject();
            m_imp = IntPtr.Zero;
        }

        /// <summary>Frees the native object this wrapper owns; a wrapper that allocates one says how.</summary>
        protected virtual void DeleteUnmanagedObject() { }

        public override bool Equals(object obj)
        {
            DisposableWrapper other = obj as DisposableWrapper;
            return other != null && other.m_imp == m_imp;
        }

        public override int GetHashCode() { return m_imp.GetHashCode(); }

        public static bool operator ==(DisposableWrapper a, DisposableWrapper b)
        {
            if ((object)a == null || (object)b == null)
                return a == (object)b;
            return a.m_imp == b.m_imp;
        }

        public static bool operator !=(DisposableWrapper a, DisposableWrapper b) { return !(a == b); }
    }
}
