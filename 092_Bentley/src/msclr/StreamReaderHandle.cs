/*
 * Owns one StreamReader passed to its constructor and disposes it when Dispose is called. Get
 * exposes the reader without giving up ownership, so callers must not use it after disposal.
 */
using System;
using System.IO;

namespace msclr
    {
    internal class StreamReaderHandle : IDisposable
        {
        private StreamReader m_handle;

        public StreamReaderHandle(StreamReader _ptr)
            {
            m_handle = _ptr;
            }

        public StreamReader Get()
            {
            return m_handle;
            }

        private void Release()
            {
            // A null reader is skipped, so a handle built with null can be disposed without error.
            IDisposable disposable = m_handle;
            if (disposable != null)
                {
                disposable.Dispose();
                }
            }

        private bool valid()
            {
            return m_handle != null;
            }

        protected virtual void Dispose(bool disposing)
            {
            // Only the disposing path releases the reader; with false nothing is done.
            if (disposing)
                {
                Release();
                }
            }

        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        }
    }
