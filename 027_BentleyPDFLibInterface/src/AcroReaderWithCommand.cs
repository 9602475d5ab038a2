/*
 * Opens PDF documents and bookmarks by starting the reader executable with command-line arguments,
 * then calling into Module1. The constructor resolves the reader path once through
 * AcroReader_Initialize, and both _Show overloads do nothing while that path is null. Each _Show
 * starts a new process and waits until it is idle for input before making the Module1 call, so
 * that call reaches a reader that is already running.
 */
using System;
using System.Runtime.InteropServices;
using Bentley.PDFLibInterface;

namespace Bentley.PDFLibInterface
{
    class AcroReaderWithCommand : Reader
    {
        /// <summary>
        /// Set through the ref argument of AcroReader_Initialize; while it is null, both _Show
        /// overloads return without doing anything.
        /// </summary>
        string m_readerPath;
        public AcroReaderWithCommand()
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
                // b is set only after Initialize returns, so the base object is disposed only when
                // Initialize throws, and that exception still reaches the caller.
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
        public override void _Show(IBookmark pBookmarkIn)
        {			
            if(null != pBookmarkIn && null != m_readerPath)
            {
                IDocument pDocument = pBookmarkIn.Document;
                IAction pAction = pBookmarkIn.Action;
                if(null != pAction)
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    string parameters;
                    string strDest = pAction.NamedDestination;
                    // A named destination takes priority over the page number, and double quotes
                    // are removed from it because the value is wrapped in quotes inside the /A
                    // argument.
                    if(null != strDest)
                    {
                        // 有名目的地
                        parameters = " /A " + "\"nameddest=" + strDest.Replace("\"", "") + "\" ";
                    }
                    else
                    {
                        // 有页码
                        int nIndex = pAction.PageNumber;
                        // Page 0 is sent as page 1, so PageNumber 5 with FileName x.pdf gives the
                        // arguments /A "page=5" "x.pdf".
                        if(0 == nIndex)
                            nIndex = 1;
                        parameters = " /A " + "\"page=" + nIndex.ToString() + "\" ";
                    }
                    parameters = parameters + "\"" + pDocument.FileName + "\"";
				
                    try
                    {
                        p.StartInfo = new System.Diagnostics.ProcessStartInfo(m_readerPath);
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.Arguments = parameters;
						
                        // If Start reports no new process, the method returns before the Module1
                        // call, but a Win32Exception from Start is swallowed and the Module1 call
                        // still runs.
                        bool ex = p.Start();
                        if(!ex)
                            return;

                        p.WaitForInputIdle();
                    }
                    catch(System.ComponentModel.Win32Exception)
                    {
                    }

                    // 发送书签DDE命令
                    Module1.AcroReaderWithDde_showBookMark(pBookmarkIn);
                }
            }
            return;
        }
        public override void _Show(IDocument pDocumentIn)
        {
            if(null != pDocumentIn && null != m_readerPath)
            {
                try
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo = new System.Diagnostics.ProcessStartInfo(m_readerPath);
                    p.StartInfo.UseShellExecute = false;
                    // Only the quoted file name is passed, with no /A option.
                    p.StartInfo.Arguments = "\"" + pDocumentIn.FileName + "\"";
						
                    bool ex = p.Start();
                    if(!ex)
                        return;

                    p.WaitForInputIdle();
                }
                catch(System.ComponentModel.Win32Exception)
                {
                }
                Module1.AcroReaderWithDde_ShowDoc(pDocumentIn); // 发送DDE命令
            }
            return;
        }
    }
}
