/*
 * Shows PDF documents and bookmarks by first making sure a reader process has been launched and is
 * idle, then handing the document or bookmark to Module1's DDE routines. The reader path comes
 * from AcroReader_Initialize in the constructor, and Run starts that path with no arguments. The
 * file and destination are never put on a command line and travel only through the Module1 calls.
 */
using System.Runtime.InteropServices;
using Bentley.PDFLibInterface;

namespace Bentley.PDFLibInterface
{
	/// <summary>
	/// Summary description for AcroReaderWithDde.
	/// </summary>
    class AcroReaderWithDde : Reader
    {
        string m_readerPath;
        public AcroReaderWithDde()
        {
				m_readerPath = null;
                bool b = false;
                try 
                {
                    Initialize();
                    b = true;
                }           
                finally
                {	
                    // The base object is disposed only when Initialize throws, and that exception
                    // still propagates.
                    if(!b)
                    {
                        base.Dispose(true);
                    }
                }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool Initialize()
        {			
            return Module1.AcroReader_Initialize(ref m_readerPath);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool Run()
        {
            // With no reader path, nothing is launched, and both _Show overloads skip their
            // Module1 calls.
            if(null == m_readerPath)
            {
                return false;
            }

            bool ex = false;
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo = new System.Diagnostics.ProcessStartInfo(m_readerPath);
                p.StartInfo.UseShellExecute = false;
                ex = p.Start();
                // The result is true only when the process started and reached input idle; a
                // Win32Exception from Start turns into false, so no command is sent.
                if(!ex)
                    return false;

                p.WaitForInputIdle();
                ex = true;
            }
            catch(System.ComponentModel.Win32Exception)
            {
                ex = false;
            }

            return ex;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pBookmarkIn"></param>
        public override void _Show(IBookmark pBookmarkIn)
        {
            if(null != pBookmarkIn)
            {
                if(Run())
                {
                    IDocument pDocument = pBookmarkIn.Document;
                    // This nested call runs Run again and sends the document command before the
                    // bookmark command.
                    _Show(pDocument);
                    Module1.AcroReaderWithDde_showBookMark(pBookmarkIn);
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pDocumentIn"></param>
        public override void _Show(IDocument pDocumentIn)
        {
            if(null != pDocumentIn)
            {
                if(Run())
                {
                    Module1.AcroReaderWithDde_ShowDoc(pDocumentIn);
                }
            }		
        }
        /// <summary>
        /// Nothing is released here, and the disposing flag is passed to the base class unchanged.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if(disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose (true);
                }
            }
            else
            {
                base.Dispose (false);
            }
        }

    }
}
