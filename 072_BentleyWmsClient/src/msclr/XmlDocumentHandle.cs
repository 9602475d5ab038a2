/*
 * Wraps an XPathDocument so it can be released through IDisposable; Dispose passes disposal on to
 * the document only when the document implements IDisposable.
 */
using System;
using System.Xml.XPath;

namespace msclr
{
    /// <summary>provides basic encapsulation of System.Xml.XPath.XPathDocument with deterministic release.</summary>
    internal class XmlDocumentHandle : IDisposable
    {
        private XPathDocument m_handle;

        public XmlDocumentHandle(XPathDocument _ptr)
        {
            m_handle = _ptr;
        }

        public XPathDocument GetDocument()
        {
            return m_handle;
        }

        private void ReleaseHandle()
        {
            XPathDocument document = m_handle;
            if (document != null)
            {
                IDisposable disposable = (object)document as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        private bool valid()
        {
            return m_handle != null;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Release happens only on explicit disposal; there is no finalizer, so a handle
            // dropped without Dispose releases nothing itself.
            if (disposing)
            {
                ReleaseHandle();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
