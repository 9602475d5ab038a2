using System;
using System.Runtime.InteropServices;

namespace Bentley.PDFLibInterface
{
    /// <summary>
    /// Shows PDF documents and bookmarks in an outside reader. Create gives the reader the
    /// settings name: MS_PDFREADER is the reader program, and a non-empty MS_PDFREADER_DDE picks
    /// the reader that is started bare and driven by DDE alone.
    /// </summary>
    public abstract class Reader : IDisposable
    {
        public static Reader Create()
        {
            string dde = Environment.GetEnvironmentVariable("MS_PDFREADER_DDE");
            if (!string.IsNullOrEmpty(dde))
                return new AcroReaderWithDde();
            return new AcroReaderWithCommand();
        }

        public void Show(IBookmark pBookmarkIn)
        {
            _Show(pBookmarkIn);
        }

        public void Show(IDocument pDocumentIn)
        {
            _Show(pDocumentIn);
        }

        public abstract void _Show(IBookmark pBookmarkIn);

        public abstract void _Show(IDocument pDocumentIn);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        ~Reader()
        {
            Dispose(false);
        }
    }
}
