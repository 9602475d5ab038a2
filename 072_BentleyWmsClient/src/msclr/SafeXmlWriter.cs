/*
 * Wraps an XmlTextWriter so that a using block disposes it. op_MemberSelection hands out the
 * wrapped writer, and Dispose(true) releases it.
 */
using System;
using System.Xml;


namespace msclr {
    internal class SafeXmlWriter : IDisposable {
        private XmlTextWriter m_handle;

        public SafeXmlWriter(XmlTextWriter _ptr) { this.m_handle = _ptr; }

        public XmlTextWriter op_MemberSelection() { return m_handle; }

        private void ReleaseHandle()
            {
            IDisposable disposable = m_handle;
            if (disposable != null)
                disposable.Dispose();
            }

        private bool valid() { return m_handle != null; }

        /// <summary>
        /// The false path does nothing, so only an explicit Dispose releases the writer; a null
        /// writer is skipped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
            {
            if (disposing)
                ReleaseHandle();
            }

        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
    }
}
